/*
 * Print options for the list of clubs: a title, a layout switch and one flag per optional column,
 * from short name to web address, kept on top of the template and printer chosen in
 * PrintViewModel. Nothing here clears or locks the contact, email, phone and web flags when
 * OneColumn is false, so they keep their values across layout changes.
 */
namespace SwimMeetManager.Views.Wpf.ViewModels.Printing
{
    /// <summary>
    /// Columns of the printed list of clubs. Contact, email, phone and web address are printed
    /// only in the one-column layout.
    /// </summary>
    public class ClubsViewModel : PrintViewModel
    {
        public string Title
        {
            get => GetValue(() => Title);
            set => SetValue(() => Title, value);
        }

        /// <summary>
        /// Switching the layout leaves every Print flag as it was.
        /// </summary>
        public bool OneColumn
        {
            get => GetValue(() => OneColumn);
            set => SetValue(() => OneColumn, value);
        }

        public bool PrintShortName
        {
            get => GetValue(() => PrintShortName);
            set => SetValue(() => PrintShortName, value);
        }

        public bool PrintName
        {
            get => GetValue(() => PrintName);
            set => SetValue(() => PrintName, value);
        }

        public bool PrintCountry
        {
            get => GetValue(() => PrintCountry);
            set => SetValue(() => PrintCountry, value);
        }

        public bool PrintRegion
        {
            get => GetValue(() => PrintRegion);
            set => SetValue(() => PrintRegion, value);
        }

        public bool PrintAddress
        {
            get => GetValue(() => PrintAddress);
            set => SetValue(() => PrintAddress, value);
        }

        /// <summary>
        /// Keeps its value while OneColumn is false; PrintEmail, PrintPhone and PrintWebUrl behave
        /// the same way.
        /// </summary>
        public bool PrintContact
        {
            get => GetValue(() => PrintContact);
            set => SetValue(() => PrintContact, value);
        }

        public bool PrintEmail
        {
            get => GetValue(() => PrintEmail);
            set => SetValue(() => PrintEmail, value);
        }

        public bool PrintPhone
        {
            get => GetValue(() => PrintPhone);
            set => SetValue(() => PrintPhone, value);
        }

        public bool PrintWebUrl
        {
            get => GetValue(() => PrintWebUrl);
            set => SetValue(() => PrintWebUrl, value);
        }
    }
}
