/*
 * Holds what the about window shows: the program name, version and licence details, all filled in
 * by the caller. RegisterCommand passes this instance to RegisterAction.
 */
using System;

namespace SwimMeetManager.Views.Wpf.ViewModels.Other
{
    /// <summary>
    /// The program version and the state of its licence; RegisterAction, set by the caller, opens
    /// the licence registration.
    /// </summary>
    public class AboutViewModel : ViewModelBase
    {
        public AboutViewModel()
        {
            // RegisterAction must be set before the command runs; receiving this instance lets it
            // write new licence values back into the shown fields.
            RegisterCommand = new RelayCommand(_ => RegisterAction(this));
        }

        public Action<AboutViewModel> RegisterAction { get; set; }

        public RelayCommand RegisterCommand { get; }

        public string ApplicationName
        {
            get => GetValue(() => ApplicationName);
            set => SetValue(() => ApplicationName, value);
        }

        public string Version
        {
            get => GetValue(() => Version);
            set => SetValue(() => Version, value);
        }

        public string LicenseName
        {
            get => GetValue(() => LicenseName);
            set => SetValue(() => LicenseName, value);
        }

        public string LicenseId
        {
            get => GetValue(() => LicenseId);
            set => SetValue(() => LicenseId, value);
        }

        public string LicenseExpiration
        {
            get => GetValue(() => LicenseExpiration);
            set => SetValue(() => LicenseExpiration, value);
        }
    }
}
