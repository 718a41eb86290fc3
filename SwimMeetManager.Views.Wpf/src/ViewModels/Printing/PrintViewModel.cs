/*
 * Base for the print dialogs: on construction it lists the installed printers, preselects the
 * default one and builds three commands. Print, save and save-as each go through Run, which calls
 * PrinterService and turns any exception into an error dialog instead of letting it leave the
 * command. PrinterService must be set before a command runs, as the commands read it only when
 * executed; the template list and its selection are filled from outside.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing.Printing;
using SwimMeetManager.Core.Services;
using SwimMeetManager.Views.Wpf.Services;

namespace SwimMeetManager.Views.Wpf.ViewModels.Printing
{
    /// <summary>
    /// Base of the print dialogs: the page template and the printer, and the commands that hand
    /// the report to PrinterService, which the caller sets. A failure is shown to the user.
    /// </summary>
    public class PrintViewModel : PropertyChangedNotification
    {
        /// <summary>
        /// Read only inside Run's catch, when an error has to be shown.
        /// </summary>
        private readonly Core.Data.Lazy<IDialogService> dialogService = new Core.Data.Lazy<IDialogService>();

        public PrintViewModel()
        {
            foreach (string printer in PrinterSettings.InstalledPrinters)
            {
                Printers.Add(printer);
            }
            // A new PrinterSettings names the system default printer, so the dialog opens with
            // that printer chosen.
            SelectedPrinter = new PrinterSettings().PrinterName;

            PrintCommand = new RelayCommand(_ => Run(() => PrinterService.Print(SelectedPrinter)));
            SaveCommand = new RelayCommand(_ => Run(() => PrinterService.Save()));
            SaveAsCommand = new RelayCommand(_ => Run(() => PrinterService.SaveAs()));
        }

        public ObservableCollection<string> PrintTemplates { get; } = new ObservableCollection<string>();

        public ObservableCollection<string> Printers { get; } = new ObservableCollection<string>();

        public IPrinterService PrinterService { get; set; }

        public RelayCommand PrintCommand { get; }

        public RelayCommand SaveCommand { get; }

        public RelayCommand SaveAsCommand { get; }

        public string SelectedPrintTemplate
        {
            get => GetValue(() => SelectedPrintTemplate);
            set => SetValue(() => SelectedPrintTemplate, value);
        }

        public string SelectedPrinter
        {
            get => GetValue(() => SelectedPrinter);
            set => SetValue(() => SelectedPrinter, value);
        }

        private void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                // After the error is shown the exception goes no further, so the command returns
                // normally and the dialog stays usable for another try.
                dialogService.Value.ShowError(ex);
            }
        }
    }
}
