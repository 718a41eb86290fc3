/*
 * Exports club points standings to an Excel workbook with one worksheet per points settings entry,
 * each filled from ClubPointsManager.GetResults for that entry. The Export* flags must be set
 * before ExportAsync, because every sheet reads them to choose which optional columns to write.
 * Progress is reported in a fixed sequence: the sheet count, then a start and a finish event for
 * each sheet, and then Finished. The file is written only after all sheets are built. A cancelled
 * run writes no file.
 */
using System.Linq;
using SwimMeetManager.Core.Models.Export;
using SwimMeetManager.Core.Services;
using RalteVik.OpenXml;

namespace DataModel.Excel
{
    public class ClubPointsExcelExport : IExcelExport
    {
        private readonly string filePath;
        private readonly ClubPointsManager clubPointsManager;
        private readonly List<PointsClubSettings> pointsClubSettings;

        public ClubPointsExcelExport(string filePath, ClubPointsManager clubPointsManager, List<PointsClubSettings> pointsClubSettings)
        {
            this.filePath = filePath;
            this.clubPointsManager = clubPointsManager;
            this.pointsClubSettings = pointsClubSettings;
        }

        /// <summary>
        /// Exports to excel
        /// </summary>
        /// <param name="cancellationToken">cancellation token</param>
        /// <param name="progress">export progress</param>
        public Task ExportAsync(CancellationToken cancellationToken, IProgress<ExportProgress> progress)
        {
            // Runs the export on a thread-pool thread, so progress callbacks arrive off the
            // calling thread.
            return Task.Run(() => Export(progress, cancellationToken));
        }

        private void Export(IProgress<ExportProgress> progress, CancellationToken cancellationToken)
        {
            var excel = new ExcelFile();

            // The sheet count sets the progress maximum, and the currentSheet values reported
            // below run from 1 up to it.
            progress.Report(new ExportProgress(ExportProgressType.MaximumPrimaryValue, pointsClubSettings.Count));

            var currentSheet = 1;
            foreach (PointsClubSettings pointsClubSetting in pointsClubSettings)
            {
                // Cancellation is checked only between sheets. It still reports Finished so the
                // progress consumer stops, but it returns before SaveToFile, so any sheets already
                // built are discarded.
                if (cancellationToken.IsCancellationRequested)
                {
                    progress.Report(new ExportProgress(ExportProgressType.Finished, pointsClubSettings.Count));
                    return;
                }

                progress.Report(new ExportProgress(ExportProgressType.StartTable, currentSheet, pointsClubSetting.Name));

                var results = clubPointsManager.GetResults(pointsClubSetting);

                Table table = excel.AddWorksheet(pointsClubSetting.Name).AddTable();
                var headerRow = table.AddRow();
                // The empty first header cell sits above the position column. Header cells and
                // data cells are added under the same flags in the same order, so columns stay
                // aligned.
                headerRow.AddCell("");
                headerRow.AddCell("Klub");

                if (ExportClubName)
                    headerRow.AddCell("Název klubu");
                if (ExportFinaPoints)
                    headerRow.AddCell("Body Aqua");
                if (ExportPositionPoints)
                    headerRow.AddCell("Body za umístění");
                if (ExportEntriesCount)
                    headerRow.AddCell("Bodované starty");
                if (ExportCompetitorsCount)
                    headerRow.AddCell("Počet závodníků");
                if (ExportAgeAverage)
                    headerRow.AddCell("Věkový průměr");

                foreach (ClubPointsResult result in results)
                {
                    // Counts distinct competitors among the individual entries only. For example,
                    // individual entries by A, A and B give 2. The entries-count column uses every
                    // entry.
                    var competitorCount = result.Entries.OfType<EntryIndividual>().Select(entry => entry.Competitor).Distinct().Count().ToString();
                    var ageAverage = $"{GetClubAgeAverage(result):F1}";
                    var row = table.AddRow();

                    row.AddCell(result.Position.ToString(), DocumentFormat.OpenXml.Spreadsheet.CellValues.Number);
                    row.AddCell(result.Club.ShortName);
                    if (ExportClubName)
                        row.AddCell(result.Club.Name);
                    if (ExportFinaPoints)
                        row.AddCell(result.FinaPoints.ToString(), DocumentFormat.OpenXml.Spreadsheet.CellValues.Number);
                    if (ExportPositionPoints)
                        row.AddCell(result.PositionPoints.ToString(), DocumentFormat.OpenXml.Spreadsheet.CellValues.Number);
                    if (ExportEntriesCount)
                        row.AddCell(result.Entries.Count.ToString(), DocumentFormat.OpenXml.Spreadsheet.CellValues.Number);
                    if (ExportCompetitorsCount)
                        row.AddCell(competitorCount.ToString(), DocumentFormat.OpenXml.Spreadsheet.CellValues.Number);
                    if (ExportAgeAverage)
                        row.AddCell(ageAverage);
                }

                progress.Report(new ExportProgress(ExportProgressType.TableExportFinished, currentSheet, pointsClubSetting.Name));
                currentSheet++;
            }

            // Finished is reported here, before the file is saved.
            progress.Report(new ExportProgress(ExportProgressType.Finished, pointsClubSettings.Count));
            excel.SaveToFile(filePath);
        }

        /// <summary>
        /// Averages the age by year (current year minus birth year) per individual entry, so a
        /// swimmer with three entries weighs three times. For example, entries aged 10 and 12 give
        /// 11, which is written as "11.0". With no individual entries it returns 0, because Average
        /// would throw on an empty list.
        /// </summary>
        private double GetClubAgeAverage(ClubPointsResult result)
        {
            var entries = result.Entries.OfType<EntryIndividual>().ToList();
            if(entries.Count == 0)
                return 0;

            return entries.Average(e => DateTime.Today.Year - e.Competitor.BirthYear);
        }

        /// <summary>
        /// These flags switch the optional columns on and off. Position and short club name are
        /// always written.
        /// </summary>
        public bool ExportClubName { get; set; }
        public bool ExportFinaPoints { get; set; }
        public bool ExportPositionPoints { get; set; }
        public bool ExportEntriesCount { get; set; }
        public bool ExportCompetitorsCount { get; set; }
        public bool ExportAgeAverage { get; set; }
    }
}
