// Stand-in for the RalteVik.OpenXml library: a thin Excel-writing wrapper (workbook, sheets,
// tables of rows and cells, column widths, merged cells, bold/size fonts, horizontal alignment).
// It holds what its callers build and writes a real .xlsx through the DocumentFormat.OpenXml
// package. Only the types and members that the project's Excel exports call are here.
using DocumentFormat.OpenXml.Packaging;
using S = DocumentFormat.OpenXml.Spreadsheet;

namespace RalteVik.OpenXml;

/// <summary>
/// An Excel workbook. Sheets are written in the order they were added.
/// </summary>
public class ExcelFile
{
    private readonly List<Worksheet> worksheets = new();

    public Worksheet AddWorksheet(string name)
    {
        var worksheet = new Worksheet(name);
        worksheets.Add(worksheet);
        return worksheet;
    }

    /// <summary>
    /// Writes the workbook to <paramref name="filePath"/>, replacing an existing file.
    /// </summary>
    public void SaveToFile(string filePath)
    {
        using var document = SpreadsheetDocument.Create(filePath, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook);
        var workbookPart = document.AddWorkbookPart();
        var styles = new StyleSheetBuilder();
        var sheets = new S.Sheets();
        uint sheetId = 1;
        foreach (var worksheet in worksheets)
        {
            var worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
            worksheetPart.Worksheet = worksheet.Build(styles);
            sheets.Append(new S.Sheet { Id = workbookPart.GetIdOfPart(worksheetPart), SheetId = sheetId++, Name = worksheet.Name });
        }

        workbookPart.Workbook = new S.Workbook(sheets);
        workbookPart.AddNewPart<WorkbookStylesPart>().Stylesheet = styles.Build();
    }
}
