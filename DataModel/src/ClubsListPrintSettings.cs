/*
 * Immutable set of switches chosen once for printing a club list: one layout flag, plus one flag
 * for each club field to include. Every value is fixed in the constructor and exposed through
 * get-only properties, so a changed choice needs a new instance.
 */
namespace DataModel
{
    public class ClubsListPrintSettings
    {
        /// <summary>
        /// Arguments map one-to-one, in order, onto the properties of the same names.
        /// </summary>
        public ClubsListPrintSettings(bool oneColumn,
            bool printShortName, bool printName, bool printCountry,
            bool printAdress, bool printContact, bool printEmail,
            bool printPhone, bool printWebUrl, bool printRegion)
        {
            OneColumn = oneColumn;
            PrintShortName = printShortName;
            PrintName = printName;
            PrintCountry = printCountry;
            PrintAdress = printAdress;
            PrintContact = printContact;
            PrintEmail = printEmail;
            PrintPhone = printPhone;
            PrintWebUrl = printWebUrl;
            PrintRegion = printRegion;
        }

        public bool OneColumn { get; }

        public bool PrintShortName { get; }

        public bool PrintName { get; }

        public bool PrintCountry { get; }

        public bool PrintAdress { get; }

        public bool PrintContact { get; }

        public bool PrintEmail { get; }

        public bool PrintPhone { get; }

        public bool PrintWebUrl { get; }

        public bool PrintRegion { get; }
    }
}
