/*
 * Builds an Excel workbook of swim results grouped by club and saves it to the path given at
 * construction. ExportAsync runs the synchronous Export on a worker thread. Export walks the club
 * list and places each club's table either on its own worksheet or stacked down one shared sheet,
 * reporting progress before and after each club. GetResults fills a table with a title row, a
 * header row, one row per individual result and, optionally, relay rows. AddHeaderRow and
 * AddEntryRow test the same configuration flags in the same order, so header and data columns line
 * up.
 */
using DataModel.Data;
using DataModel.Localizations;
using SwimMeetManager.Core.Models.Export;
using SwimMeetManager.Core.Services;
using RalteVik.OpenXml;

namespace DataModel.Excel;

public class ClubResultsExcelExport : IExcelExport
{
    private readonly string filePath;
    private readonly ILocalizationManager localizationManager;

    public ClubResultsExcelExport(
        string filePath,
        ILocalizationManager localizationManager,
        ExportClubResultsConfiguration exportConfiguration,
        List<ClubResults> clubResults)
    {
        this.filePath = filePath;
        ExportConfiguration = exportConfiguration;
        this.ClubResults = clubResults;
        this.localizationManager = localizationManager;
    }

    /// <summary>
    /// Option flags read by Export, InitSheetColumns, AddHeaderRow and AddEntryRow; the two row
    /// builders must stay in step with each other.
    /// </summary>
    private ExportClubResultsConfiguration ExportConfiguration { get; }
    private List<ClubResults> ClubResults { get; }

    public async Task ExportAsync(CancellationToken token, IProgress<ExportProgress> progress)
    {
        // Cancellation is not passed to Task.Run; Export polls the token itself, and only between
        // clubs.
        await Task.Run(() => Export(token, progress));
    }

    private void Export(CancellationToken token, IProgress<ExportProgress> progress)
    {
        ExcelFile file = new ExcelFile();

        // The progress maximum is the club count, and the loop reports one step per club.
        progress.Report(new ExportProgress(ExportProgressType.MaximumPrimaryValue, ClubResults.Count));

        Worksheet? sheet = null;
        // In combined mode the single sheet is created before the loop; in separate mode it is
        // assigned inside the loop, so sheet is non-null whenever ExportResults runs.
        if (!ExportConfiguration.SeparatePages)
        {
            sheet = file.AddWorksheet("Výsledky");
        }

        // create sheets
        int rowIndex = 1;
        // Progress numbering is 1-based: the first club is reported as 1, the last as the club
        // count.
        int progressCompleted = 1;
        foreach (ClubResults results in ClubResults)
        {
            // On cancellation the method reports Finished and returns before SaveToFile, so no
            // file is written.
            if (token.IsCancellationRequested)
            {
                progress.Report(new ExportProgress(ExportProgressType.Finished, ClubResults.Count));
                return;
            }

            string clubName = results.Club.ShortName;
            progress.Report(new ExportProgress(ExportProgressType.StartTable, progressCompleted, clubName));

            if (ExportConfiguration.SeparatePages)
            {
                // Each worksheet takes the club's short name.
                sheet = file.AddWorksheet(clubName);
            }

            int resultsRowsCount = ExportResults(results, sheet!, rowIndex);
            if (!ExportConfiguration.SeparatePages)
            {
                // Only combined mode moves the next table down, by the table's row count plus one.
                // For example, a table starting at row 1 with 6 rows puts the next table's start
                // at row 8.
                rowIndex += resultsRowsCount + 1;
            }

            progress.Report(new ExportProgress(ExportProgressType.TableExportFinished, progressCompleted, clubName));
            progressCompleted += 1;
        }

        file.SaveToFile(filePath);
        progress.Report(new ExportProgress(ExportProgressType.Finished, ClubResults.Count));
    }

    private int ExportResults(ClubResults results, Worksheet sheet, int firstRowIndex)
    {
        // InitSheetColumns runs for every club but returns early once the sheet has columns, so a
        // shared sheet gets its widths only once.
        InitSheetColumns(sheet);
        Table resultsTable = GetResults(results, sheet, firstRowIndex);
        return resultsTable.RowsCount;
    }

    private Table GetResults(ClubResults results, Worksheet sheet, int firstRowIndex)
    {
        // Row order is: club title, header, individual results, then relays.
        Table table = sheet.AddTable(firstRowIndex);

        Row clubRow = table.AddRow();
        string clubText = $"{results.Club.ShortName} ({results.Club.Name})";
        AddBoldCell(clubRow, clubText, 14);

        // add header
        AddHeaderRow(table);

        // add entries
        foreach (CompetitorResults competitorResults in results.CompetitorResults)
        {
            // The counter resets for each competitor, so only that competitor's first result row
            // is flagged as first.
            int i = 1;

            foreach (EntryResult entryResult in competitorResults.Results)
            {
                AddEntryRow(table, entryResult, i == 1);
                i++;
            }
        }

        // add relays
        if (ExportConfiguration.ExportRelays)
        {
            foreach (EntryResult relayResult in results.RelayResults)
            {
                // Relay rows are always flagged as first, so every relay row shows its entry name.
                AddEntryRow(table, relayResult, true);
            }
        }

        return table;
    }

    private void InitSheetColumns(Worksheet sheet)
    {
        // Guards against adding columns twice to the shared sheet.
        if (sheet.ColumnsCount > 0)
        {
            return;
        }

        sheet.AddColumn(1).SetWidth(50);
        // The column index given the second and third widths depends on ShowBirthYear and
        // ShowGender.
        sheet.AddColumn(ExportConfiguration.ShowBirthYear ? 3 : 2).SetWidth(15);
        sheet.AddColumn(ExportConfiguration.ShowGender ? 3 : 2).SetWidth(15);
    }

    private void AddHeaderRow(Table table)
    {
        // Header cells are appended in the same order and under the same flags as the cells in
        // AddEntryRow.
        int fontSize = 12;

        Row headerRow = table.AddRow();

        AddBoldCell(headerRow, "Jméno", fontSize);

        if (ExportConfiguration.ShowBirthYear)
        {
            AddBoldCell(headerRow, "RN", fontSize);
        }

        if (ExportConfiguration.ShowGender)
        {
            AddBoldCell(headerRow, "Pohlaví", fontSize);
        }

        AddBoldCell(headerRow, "Disciplína", fontSize);

        if (ExportConfiguration.ShowEntryTime)
        {
            AddBoldCell(headerRow, "Přihlášený čas", fontSize);
        }

        if (ExportConfiguration.ShowHeatLane)
        {
            AddBoldCell(headerRow, "R/D", fontSize);
        }

        AddBoldCell(headerRow, "Výsledný čas", fontSize);

        if (ExportConfiguration.ShowFinaPoints)
        {
            AddBoldCell(headerRow, "Body", fontSize);
        }

        if (ExportConfiguration.ShowMastersPoints)
        {
            AddBoldCell(headerRow, "Masters body", fontSize);
        }

        if (ExportConfiguration.ShowPosition)
        {
            AddBoldCell(headerRow, "Umístění", fontSize);
        }

        if (ExportConfiguration.ShowImprovement)
        {
            AddBoldCell(headerRow, "Zlepšení", fontSize);
        }
    }

    private void AddEntryRow(Table table, EntryResult result, bool isFirst)
    {
        var e = result.Entry;

        Row row = table.AddRow();

        // For event number 5 this gives "5) " followed by the localized short event name.
        string eventText = $"{e.Event.EventNumber}) " + localizationManager.GetEventShortNameLocalized(e.Event);
        // Heat and lane as "heat/lane", e.g. heat 3, lane 4 gives "3/4".
        string lane = $"{e.Heat.HeatNumber}/{e.LineNumber}";
        // A disqualified entry shows its rule text in place of the final time.
        string endTime = e.IsDisqualified ? e.DisqualificationRule : e.FinalTime.ToString();
        string birthYear = string.Empty;
        string gender = string.Empty;
        // Later rows of the same competitor leave the name blank so the results read as one group.
        string name = isFirst ? e.EntryName : string.Empty;

        // Birth year and gender are filled only on an individual entry's first row. Relay entries,
        // which are not EntryIndividual, leave them empty, and any gender other than Female gets
        // the other label.
        if (isFirst && e is EntryIndividual individual)
        {
            birthYear = individual.Competitor.BirthYear.ToString();
            gender = individual.Competitor.Gender == Gender.Female ? "Ž" : "M";
        }

        // The name and birth year cells are bold, while gender and the other detail cells are
        // plain.
        AddBoldCell(row, name);
        if (ExportConfiguration.ShowBirthYear)
        {
            AddBoldCell(row, birthYear);
        }

        if (ExportConfiguration.ShowGender)
        {
            row.AddCell(gender);
        }

        row.AddCell(eventText);

        if (ExportConfiguration.ShowEntryTime)
        {
            row.AddCell(e.EntryTime.ToString());
        }

        if (ExportConfiguration.ShowHeatLane)
        {
            row.AddCell(lane);
        }

        // The final time or disqualification text is always present and bold.
        AddBoldCell(row, endTime);

        if (ExportConfiguration.ShowFinaPoints)
        {
            row.AddCell(e.Points.ToString());
        }

        if (ExportConfiguration.ShowMastersPoints)
        {
            row.AddCell(e.MastersPointsValue);
        }

        if (ExportConfiguration.ShowPosition)
        {
            row.AddCell(result.PositionText);
        }

        if (ExportConfiguration.ShowImprovement)
        {
            row.AddCell(result.Improvement);
        }
    }

    private Cell AddBoldCell(Row row, string text, int? size = null)
    {
        // When size is null, the font size is left unset.
        CellStyle cellStyle = new CellStyle(new Font(bold: true, size: size));
        return row.AddCell(text, cellStyle);
    }
}
