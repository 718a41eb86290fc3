/*
 * Value-type bundle of flags for printing start lists: page layout and which competitor details,
 * reserves and records to include. The constructor sets every flag to the same value.
 */
namespace DataModel
{
    public struct EventPrintSeedingSettings
    {
        public EventPrintSeedingSettings(bool enable)
        {
            this.SeparatePages = enable;
            this.OneColumn = enable;
            this.PrintBirthYear = enable;
            this.PrintEntryTime = enable;
            this.PrintCategory = enable;
            this.PrintReserves = enable;
            this.PrintRecords = enable;
            this.PrintClubFullName = enable;
        }

        public bool SeparatePages { get; set; }

        public bool OneColumn { get; set; }

        public bool PrintBirthYear { get; set; }

        public bool PrintEntryTime { get; set; }

        public bool PrintCategory { get; set; }

        public bool PrintReserves { get; set; }

        public bool PrintRecords { get; set; }

        public bool PrintClubFullName { get; set; }
    }
}
