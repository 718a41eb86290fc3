/*
 * Supports only the file variant of the text results export, writing it with the injected
 * OmegaCsvExporter. The connection test and the IS upload both throw NotSupportedException.
 */
using DataModel;
using DataModel.Services;
using DataModel.Stream.Export;
using SwimMeetManager.Core;
using SwimMeetManager.Mappers;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace SwimMeetManager.Services.Export
{
    public class TextResultsOldService : TextResultsExportService
    {
        private readonly OmegaCsvExporter omegaCsvExporter;

        public TextResultsOldService(OmegaCsvExporter omegaCsvExporter)
        {
            this.omegaCsvExporter = omegaCsvExporter;
        }

        /// <inheritdoc/>
        public override Task TestConnection(string competitionId, string token)
        {
            // This exception reaches the caller unwrapped, because the base class does not call
            // TestConnection inside a handler.
            throw new NotSupportedException();
        }

        /// <inheritdoc/>
        protected override Task<bool> ExportResults(System.Collections.Generic.List<Club> clubs, string competitionId, string token, Encoding encoding)
        {
            // Reached through the base ExportToIS, which catches this exception, logs it, shows it
            // and returns false.
            throw new NotSupportedException();
        }

        /// <inheritdoc/>
        protected override void SaveToFile(string filePath, System.Collections.Generic.List<Club> clubs, Encoding encoding)
        {
            // Runs inside the background task started by the base ExportToTextFile, after the
            // license check and club lookup.
            omegaCsvExporter.ExportOmegaResults(filePath, clubs);
        }
    }
}
