/*
 * Builds an Excel workbook from a list of EventEntries and saves it to the given path in one call
 * to Export. For every event it adds a table: a bold title row, a header row, one row per entry
 * and a closing empty row. With oneTab all tables stack on one sheet; otherwise each event gets
 * its own sheet. The header and entry rows are built from the same flags in the same order, so
 * their columns line up.
 */
using RalteVik.OpenXml;

namespace DataModel.Excel.EventStartListExcelExport;

/// <summary>
/// Writes the entries of each event, a sheet per event or all on one sheet, with the optional
/// columns chosen by the flags.
/// </summary>
public class EventStartListExcelExport
{
    private readonly string filePath;
    private readonly List<EventEntries> events;
    private readonly bool exportBirthYear;
    private readonly bool exportGender;
    private readonly bool exportEntryTime;
    private readonly bool exportAccepted;
    private readonly bool exportCategory;
    private readonly bool exportHeatLane;
    private readonly bool oneTab;

    public EventStartListExcelExport(string filePath, List<EventEntries> events, bool exportBirthYear, bool exportGender, bool exportEntryTime,
        bool exportAccepted, bool exportCategory, bool exportHeatLane, bool oneTab)
    {
        this.filePath = filePath;
        this.events = events;
        this.exportBirthYear = exportBirthYear;
        this.exportGender = exportGender;
        this.exportEntryTime = exportEntryTime;
        this.exportAccepted = exportAccepted;
        this.exportCategory = exportCategory;
        this.exportHeatLane = exportHeatLane;
        this.oneTab = oneTab;
    }

    public void Export()
    {
        var file = new ExcelFile();
        Worksheet? sheet = null;

        foreach (var evt in events)
        {
            // sheet is null only before the first event, so with oneTab the shared sheet is
            // created once and then reused.
            if (sheet == null || !oneTab)
            {
                // Sheets of single events are named by event number, which stays short and unique.
                sheet = file.AddWorksheet(oneTab ? "Přihlášky" : evt.Event.EventNumber.ToString());
                sheet.AddColumn(1).SetWidth(40);
            }

            // On the shared sheet each event starts below the one before.
            Table table = sheet.AddTable();
            table.AddRow().AddCell(evt.Event.ToString(), new CellStyle(new Font(bold: true, size: 16)));
            AddHeaderRow(table);

            foreach (var entry in evt.Entries)
            {
                AddEntryRow(table, entry);
            }

            // The empty row keeps tables apart when several events share a sheet.
            table.AddRow();
        }

        file.SaveToFile(filePath);
    }

    /// <summary>
    /// The order of headers must match the order of cells in AddEntryRow.
    /// </summary>
    private void AddHeaderRow(Table table)
    {
        var style = new CellStyle(new Font(bold: true));
        var row = table.AddRow();
        row.AddCell("Jméno", style);
        if (exportBirthYear)
            row.AddCell("RN", style);
        if (exportGender)
            row.AddCell("Pohlaví", style);
        if (exportCategory)
            row.AddCell("Kategorie", style);
        row.AddCell("Klub", style);
        if (exportEntryTime)
            row.AddCell("Čas", style);
        if (exportAccepted)
            row.AddCell("Přijatý", style);
        if (exportHeatLane)
            row.AddCell("R/D", style);
    }

    private void AddEntryRow(Table table, EntryBase entry)
    {
        // competitor is null for any entry other than EntryIndividual; its birth year and gender
        // cells are still added, empty, so the later columns keep their place.
        var competitor = (entry as EntryIndividual)?.Competitor;
        var row = table.AddRow();
        row.AddCell(entry.EntryName);
        if (exportBirthYear)
            row.AddCell(competitor?.BirthYear.ToString() ?? string.Empty);
        // Any gender other than Female prints as "M".
        if (exportGender)
            row.AddCell(competitor == null ? string.Empty : competitor.Gender == Gender.Female ? "Ž" : "M");
        if (exportCategory)
            row.AddCell(entry.GetCategoriesShortText());
        row.AddCell(entry.Club.ShortName);
        if (exportEntryTime)
            row.AddCell(entry.EntryTime.ToString());
        if (exportAccepted)
            row.AddCell(entry.IsAccepted ? "A" : "-");
        if (exportHeatLane)
            row.AddCell(entry.IsAccepted ? $"{entry.Heat.HeatNumberText}/{entry.LineNumber}" : "-");
    }
}

public class EventEntries
{
    public EventEntries(Event evt)
    {
        // Rejecting a null event here lets Export read evt.Event without a check.
        Event = evt ?? throw new ArgumentNullException(nameof(evt));
    }

    public Event Event { get; }

    /// <summary>
    /// Starts empty and is filled by the caller; the list order becomes the row order.
    /// </summary>
    public List<EntryBase> Entries { get; } = new();
}
