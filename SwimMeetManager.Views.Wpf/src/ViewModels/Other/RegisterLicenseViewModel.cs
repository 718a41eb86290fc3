/*
 * Collects a licence number and a user name, both marked with the Required attribute, and runs the
 * caller's asynchronous RegisterAction when RegisterCommand fires. The command runs only while
 * IsValid holds, and each IsValidChanged re-queries it. On a true result the dialog sets Save and
 * closes; on false it stays open for another try.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;

namespace SwimMeetManager.Views.Wpf.ViewModels.Other
{
    /// <summary>
    /// Licence number and user name to register; the dialog closes only when RegisterAction, set
    /// by the caller, reports success.
    /// </summary>
    public class RegisterLicenseViewModel : ViewModelBase
    {
        public RegisterLicenseViewModel()
        {
            RegisterCommand = new RelayCommand(async _ =>
            {
                if (await RegisterAction(this))
                {
                    // Save is set before Close so it already holds true when the dialog ends.
                    Save = true;
                    Close();
                }
            }, _ => IsValid);
            IsValidChanged += (s, e) => RegisterCommand.RaiseCanExecuteChanged(this, e);
        }

        public Func<RegisterLicenseViewModel, Task<bool>> RegisterAction { get; set; }

        public RelayCommand RegisterCommand { get; }

        [Required(ErrorMessage = "Pole je povinné")]
        public string LicenseId
        {
            get => GetValue(() => LicenseId);
            set => SetValue(() => LicenseId, value);
        }

        [Required(ErrorMessage = "Pole je povinné")]
        public string UserName
        {
            get => GetValue(() => UserName);
            set => SetValue(() => UserName, value);
        }
    }
}
