using SwimMeetManager.Core.Models.Export;
using SwimMeetManager.Core.Services;
using RalteVik.OpenXml;

namespace DataModel.Excel;

/// <summary>
/// Writes event results as the printed results lay them out: the event title, then each result
/// group's name, a header and one row per result. Custom settings apply to every event; the
/// generic document layout takes each event's own results print settings. Progress counts events,
/// starting at 1, and the results of each event as its rows.
/// </summary>
public class ResultsExcelExport : IExcelExport
{
    private readonly string filePath;
    private readonly DataContext context;
    private readonly List<Results> resultsList;
    private readonly EventPrintResultsSettings settings;
    private readonly bool isGenericDocx;

    public ResultsExcelExport(string filePath, DataContext context, List<Results> resultsList, EventPrintResultsSettings settings, bool isGenericDocx)
    {
        this.filePath = filePath;
        this.context = context;
        this.resultsList = resultsList;
        this.settings = settings;
        this.isGenericDocx = isGenericDocx;
    }

    public async Task ExportAsync(CancellationToken token, IProgress<ExportProgress> progress)
    {
        await Task.Run(() => Export(token, progress));
    }

    /// <summary>
    /// Runs on a worker thread. Cancellation is checked between events; a cancelled export reports
    /// Finished without saving the file.
    /// </summary>
    private void Export(CancellationToken token, IProgress<ExportProgress> progress)
    {
        var file = new ExcelFile();
        progress.Report(new ExportProgress(ExportProgressType.MaximumPrimaryValue, resultsList.Count));

        Worksheet? sheet = null;
        int eventIndex = 1;
        foreach (Results results in resultsList)
        {
            if (token.IsCancellationRequested)
            {
                progress.Report(new ExportProgress(ExportProgressType.Finished, resultsList.Count));
                return;
            }

            var evt = results.Event;
            var eventSettings = isGenericDocx ? evt.PrintSettings.PrintResultsSettings : settings;
            progress.Report(new ExportProgress(ExportProgressType.StartTable, eventIndex, evt.ToString()));
            progress.Report(new ExportProgress(ExportProgressType.StartTableValues, results.Groups.Sum(g => g.Results.Count)));

            // Without separate pages the event follows the one before on the same sheet.
            if (sheet == null || eventSettings.SeparatePages)
            {
                sheet = file.AddWorksheet(eventSettings.SeparatePages ? evt.EventNumber.ToString() : "Výsledky");
                sheet.AddColumn(2).SetWidth(40);
            }

            Table table = sheet.AddTable();
            table.AddRow().AddCell(evt.ToString(), new CellStyle(new Font(bold: true, size: 14)));

            int row = 1;
            foreach (ResultGroup group in results.Groups)
            {
                table.AddRow().AddCell(group.Name, new CellStyle(new Font(bold: true)));
                AddHeaderRow(table, eventSettings);
                foreach (Result result in group.Results)
                {
                    progress.Report(new ExportProgress(ExportProgressType.StartRow, row++));
                    AddResultRows(table, result, eventSettings);
                }
            }

            // A blank row separates events.
            table.AddRow();
            eventIndex++;
        }

        file.SaveToFile(filePath);
        progress.Report(new ExportProgress(ExportProgressType.Finished, resultsList.Count));
    }

    /// <summary>
    /// The order of headers must match the order of cells in AddResultRows.
    /// </summary>
    private void AddHeaderRow(Table table, EventPrintResultsSettings eventSettings)
    {
        var style = new CellStyle(new Font(bold: true));
        var row = table.AddRow();
        row.AddCell(string.Empty);
        row.AddCell("Jméno", style);
        if (eventSettings.PrintBirthYear)
            row.AddCell("RN", style);
        if (eventSettings.PrintCategories)
            row.AddCell("Kateg", style);
        row.AddCell("Klub", style);
        row.AddCell("Čas", style);
        if (eventSettings.PrintFinaPoints)
            row.AddCell(context.Competition.CompetitionType == CompetitionType.Finswimming ? "CMAS body" : "Body", style);
        if (eventSettings.PrintMastersPoints)
            row.AddCell("Masters body", style);
        if (eventSettings.PrintResultClass)
            row.AddCell("VT", style);
        if (eventSettings.PrintPositionPoints)
            row.AddCell("Body za umístění", style);
        if (eventSettings.PrintHeat)
            row.AddCell("R/D", style);
        if (eventSettings.PrintDelay)
            row.AddCell("Odstup", style);
    }

    /// <summary>
    /// Adds the result's row, then either its disqualification reason or its splits on the row
    /// below, as the printed results do.
    /// </summary>
    private void AddResultRows(Table table, Result result, EventPrintResultsSettings eventSettings)
    {
        var entry = result.Entry;
        int accuracy = context.Competition.TimeAccuracy;
        var bold = new CellStyle(new Font(bold: true));
        var row = table.AddRow();

        row.AddCell(result.PositionText);
        row.AddCell(entry.EntryName, bold);
        if (eventSettings.PrintBirthYear)
            row.AddCell((entry as EntryIndividual)?.Competitor.BirthYear.ToString() ?? string.Empty);
        if (eventSettings.PrintCategories)
            row.AddCell(entry.GetCategoriesShortText());
        row.AddCell(entry.Club.ShortName);
        row.AddCell(entry.IsDisqualified ? entry.DisqualificationRule : entry.FinalTime.ToString(accuracy), bold);
        if (eventSettings.PrintFinaPoints)
            row.AddCell(entry.Points.ToString(), DocumentFormat.OpenXml.Spreadsheet.CellValues.Number);
        if (eventSettings.PrintMastersPoints)
            row.AddCell(entry.MastersPointsValue);
        if (eventSettings.PrintResultClass)
            row.AddCell(entry.ResultClass);
        if (eventSettings.PrintPositionPoints)
            row.AddCell(result.PositionPointsText);
        if (eventSettings.PrintHeat)
            // "N" marks an entry that was not accepted and therefore has no heat or lane.
            row.AddCell(entry.IsAccepted ? $"{entry.Heat.HeatNumberText}/{entry.LineNumber}" : "N");
        if (eventSettings.PrintDelay)
            row.AddCell(result.DelayText);

        if (entry.IsDisqualified && eventSettings.PrintDisqualification && !string.IsNullOrEmpty(entry.DisqualificationReason))
        {
            var reasonRow = table.AddRow();
            reasonRow.AddCell(string.Empty);
            reasonRow.AddCell(entry.DisqualificationReason);
        }
        else if (eventSettings.PrintSplits && result.GetSplits(eventSettings.SplitsDistance).Count > 1)
        {
            var splitsRow = table.AddRow();
            splitsRow.AddCell(string.Empty);
            // The split position is added in brackets only for the stored splits (distance 0).
            bool withPosition = eventSettings.PrintSplitPosition && eventSettings.SplitsDistance == 0;
            foreach (SplitResult split in result.GetSplits(eventSettings.SplitsDistance))
            {
                string time = split.Split.Time.ToString(accuracy);
                splitsRow.AddCell(withPosition ? $"{split.Split.Distance}m: {time} ({split.PositionText})" : $"{split.Split.Distance}m: {time}");
            }
        }
    }
}
