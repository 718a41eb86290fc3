/*
 * Implements the text results export with ISExporter, which performs the connection test, the
 * upload to IS and the file write.
 */
using DataModel;
using DataModel.Stream.Export;
using System.Text;
using System.Threading.Tasks;

namespace SwimMeetManager.Services.Export
{
    public class TextResultsNewService : TextResultsExportService
    {
        public TextResultsNewService()
        {
        }

        /// <inheritdoc/>
        public override async Task TestConnection(string competitionId, string token)
        {
            // A new exporter is built on each call from the given competition Id and token, so no
            // connection state is kept between calls.
            var exporter = new ISExporter(competitionId, token);
            await exporter.TestConnection();
        }

        protected override Task<bool> ExportResults(System.Collections.Generic.List<Club> clubs, string competitionId, string token, Encoding encoding)
        {
            var exporter = new ISExporter(competitionId, token);
            return exporter.ExportToIS(clubs, encoding);
        }

        protected override void SaveToFile(string filePath, System.Collections.Generic.List<Club> clubs, Encoding encoding)
        {
            // Writing to a file takes no IS credentials here, so empty strings are passed for the
            // Id and token.
            var exporter = new ISExporter(string.Empty, string.Empty);
            exporter.ExportResults(filePath, clubs, encoding);
        }
    }
}
