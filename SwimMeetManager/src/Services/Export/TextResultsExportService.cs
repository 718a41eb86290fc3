/*
 * Shared base for exporting club results as text, either to a file or to a remote IS, with the
 * actual format supplied by subclasses. Both public entry points check the license first, resolve
 * the selected clubs from the data context, and then delegate to the abstract SaveToFile or
 * ExportResults. Failures are logged and shown as an error dialog. The file write runs inside
 * Task.Run, so the calling thread is not held while the subclass writes. Dependencies are resolved
 * from Repository in the protected constructor, so every subclass gets them through its base call.
 */
using DataModel;
using DataModel.Extensions;
using SwimMeetManager.Core.Data;
using SwimMeetManager.Core;
using SwimMeetManager.Core.Services;
using SwimMeetManager.Data;
using SwimMeetManager.Views.Wpf.Services.Export;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using DataModel.Services;

namespace SwimMeetManager.Services.Export
{
    public abstract class TextResultsExportService : ITextResultsExportService
    {
        private readonly LicenseManager licenseManager;
        private readonly IDialogService dialogService;
        private readonly DataContext context;
        private readonly IServiceLogger logger;

        protected TextResultsExportService()
        {
            this.licenseManager = Repository.Resolve<LicenseManager>();
            this.dialogService = Repository.Resolve<IDialogService>();
            this.context = Repository.Resolve<DataContext>();
            this.logger = Repository.Resolve<IServiceLogger>();
        }

        /// <inheritdoc/>
        public async Task ExportToTextFile(List<long> clubIds, Encoding encoding)
        {
            if (!licenseManager.Valid)
            {
                dialogService.ShowError($"Export lze provádět pouze s platnou licencí.");
                return;
            }

            // The suggested file name is the competition's online Id followed by a fixed suffix,
            // and the user can still change it in the dialog.
            var fileName = $"{context.Competition.OnlineId}_EXP_vysledky";
            var filePath = dialogService.ShowSaveFile(fileName, FileFilters.TextFiles);

            if (filePath != null)
            {
                try
                {
                    // Clubs are resolved on the calling thread before the background task starts,
                    // so only the subclass write runs off it.
                    var clubs = context.Clubs.GetItemsById(clubIds);

                    await Task.Run(() =>
                    {
                        SaveToFile(filePath, clubs, encoding);
                    });
                }
                catch (Exception ex)
                {
                    // The log line records only ex.Message, while the dialog receives the
                    // exception itself.
                    await logger.LogErrorAsync("Nepodařilo se uložit výsledky do txt souboru. Text chyby: " + ex.Message);
                    dialogService.ShowError(ex, "Nepodařilo se uložit výsledky do txt souboru");
                }
            }
        }

        /// <inheritdoc/>
        public async Task<bool> ExportToIS(List<long> clubIds, string competitionId, string token, Encoding encoding)
        {
            if (!licenseManager.Valid)
            {
                dialogService.ShowError($"Export lze provádět pouze s platnou licencí.");
                return true;
            }

            try
            {
                var clubs = context.Clubs.GetItemsById(clubIds);

                var result = await ExportResults(clubs, competitionId, token, encoding);
                return result;
            }
            catch (Exception ex)
            {
                await logger.LogErrorAsync("Nepodařilo se exportovat výsledky do IS. Text chyby: " + ex.Message);
                dialogService.ShowError(ex, "Nepodařilo se exportovat výsledky do IS");
                // False is returned only when resolving clubs or the subclass export throws.
                // Otherwise the subclass's own result is passed straight through.
                return false;
            }
        }

        public abstract Task TestConnection(string competitionId, string token);
        protected abstract void SaveToFile(string filePath, List<Club> clubs, Encoding encoding);
        protected abstract Task<bool> ExportResults(List<Club> clubs, string competitionId, string token, Encoding encoding);
    }
}
