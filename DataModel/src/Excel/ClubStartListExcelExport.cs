/*
 * Writes a start-list workbook with one worksheet per club, listing that club's events with their
 * individual entries, and saves it to the given path. ClubEventEntries and EventEntries hold the
 * club, event and entries nesting that Export walks. Birth year and gender columns are switched on
 * by constructor flags.
 */
using DataModel.Data;
using SwimMeetManager.Core.Models.Export;
using SwimMeetManager.Core.Services;
using RalteVik.OpenXml;

namespace DataModel.Excel.ClubStartListExcelExport;

public class ClubStartListExcelExport : IExcelExport
{
    private readonly string filePath;
    private readonly List<ClubEventEntries> clubs;
    private readonly bool exportBirthYear;
    private readonly bool exportGender;

    public ClubStartListExcelExport(string filePath, List<ClubEventEntries> clubs, bool exportBirthYear, bool exportGender)
    {
        this.filePath = filePath;
        this.clubs = clubs;
        this.exportBirthYear = exportBirthYear;
        this.exportGender = exportGender;
    }

    public async Task ExportAsync(CancellationToken token, IProgress<ExportProgress> progress)
    {
        // The token only stops the task from starting; Export never checks it, so once started it
        // runs through to SaveToFile.
        await Task.Run(Export, token);
    }

    public void Export()
    {
        var file = new ExcelFile();

        foreach (var club in clubs)
        {
            // Each club gets its own sheet, named by short name, with a wide first column for
            // competitor names.
            Worksheet sheet = file.AddWorksheet(club.Club.ShortName);
            Table table = sheet.AddTable();
            sheet.AddColumn(1).SetWidth(50);

            table.AddRow().AddCell(club.Club.FullName, new CellStyle(new Font(bold: true, size: 18)));
            foreach (var evt in club.EventEntries)
            {
                // Event heading row, e.g. "3) " followed by the event name.
                table.AddRow().AddCell($"{evt.Event.EventNumber}) {evt.Event.Name}", new CellStyle(new Font(bold: true, size: 16)));

                foreach (var entry in evt.Entries)
                {
                    var row = table.AddRow();
                    row.AddCell(entry.Competitor.FullName);
                    
                    if (exportBirthYear)
                    {
                        row.AddCell(entry.Competitor.BirthYear.ToString());
                    }

                    if (exportGender)
                    {
                        row.AddCell(entry.Competitor.Gender == Gender.Female ? "Ž" : "M");
                    }

                    row.AddCell(entry.EntryTime.ToString());

                    // Only accepted entries have a heat and lane; other entries show a dash in
                    // that column.
                    if (entry.IsAccepted)
                    {
                        row.AddCell($"{entry.Heat.HeatNumberText}/{entry.LineNumber}");
                    }
                    else
                    {
                        row.AddCell("-");
                    }
                }

                // An empty row separates one event block from the next.
                table.AddRow();
            }
        }

        file.SaveToFile(filePath);
    }
}

    public class ClubEventEntries
    {
        public ClubEventEntries(Club club)
        {
            // A null club is rejected here, so Export can read the club's names without checks.
            Club = club ?? throw new ArgumentNullException(nameof(club));
        }

        public Club Club { get; }

        /// <summary>
        /// Starts empty and is filled by callers; a club with no events still gets a sheet holding
        /// only its title row.
        /// </summary>
        public List<EventEntries> EventEntries { get; } = new();
    }

    public class EventEntries
    {
        public EventEntries(Event evt)
        {
            Event = evt ?? throw new ArgumentNullException(nameof(evt));
        }

        public Event Event { get; }

        /// <summary>
        /// Entries are written in list order, one row each.
        /// </summary>
        public List<EntryIndividual> Entries { get; } = new();
    }
