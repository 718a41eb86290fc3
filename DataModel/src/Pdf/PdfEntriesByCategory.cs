using DataModel.Pdf.Base;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Collections.Generic;
using System.Linq;

namespace DataModel.Pdf;

/// <summary>
/// Lists the entries of each chosen event split by the event's categories, one table per event and
/// category, with the same columns as the event entries.
/// </summary>
public class PdfEntriesByCategory : PdfEventEntries
{
    /// <summary>
    /// Null prints every category of each event.
    /// </summary>
    public List<long>? CategoryIds { get; }

    public PdfEntriesByCategory(List<Event> events, PageSetting pageSetting, bool separatePages, bool printYear, bool printCategory, bool printEntryTime, bool printHeat, bool printAccepted, List<long>? categoryIds)
        : base(events, pageSetting, separatePages, printYear, printCategory, printEntryTime, printHeat, printAccepted)
    {
        CategoryIds = categoryIds;
    }

    protected override void Print(Document document, PdfWriter writer)
    {
        var groups = Events.SelectMany(evt => evt.Categories
                .Where(c => CategoryIds is null || CategoryIds.Contains(c.Id))
                .Select(c => (Event: evt, Category: c)))
            .ToList();

        for (int i = 0; i < groups.Count; i++)
        {
            PdfTable table = new PdfTable(GetTableColumns())
                .SetSpacingAfter(5);
            FillEventTable(groups[i].Event, table, groups[i].Category);
            document.Add(table);
            // A page break goes only between tables, never after the last one.
            bool end = i + 1 >= groups.Count;
            if (SeparatePages && !end)
            {
                document.NewPage();
            }
        }
    }
}
