/*
 * Prints the list of referees as a four-column table, function, name, club and qualification,
 * under an optional page title. Each column's header text, width, visibility, alignment and
 * padding come from the Column objects passed in. The data cells reuse each Column's body
 * alignment and margins, while GetTableColumns uses the header alignment, so both follow the same
 * settings.
 */
using DataModel.Extensions;
using DataModel.Pdf.Base;
using Document = iTextSharp.text.Document;
using PdfWriter = iTextSharp.text.pdf.PdfWriter;

namespace DataModel.Pdf;

public class PdfReferees : PdfPrintBase
{
    public string Title { get; }
    public Column ColumnFunction { get; }
    public Column ColumnName { get; }
    public Column ColumnClub { get; }
    public Column ColumnQualification { get; }

    public PdfReferees(string title, PageSetting pageSetting, Column columnFunction, Column columnName, Column columnClub, Column columnQualification)
        : base(PaperSizeType.A4, pageSetting)
    {
        Title = title;
        ColumnFunction = columnFunction;
        ColumnName = columnName;
        ColumnClub = columnClub;
        ColumnQualification = columnQualification;
    }

    protected override void Print(Document document, PdfWriter writer)
    {
        if (!String.IsNullOrEmpty(Title))
        {
            document.AddPageTitle(Title);
        }

        var table = new PdfTable(GetTableColumns()).SetSpacingAfter(5f);
        table.SetHeader(true);

        // One row per referee, in the order of Context.Referees. The four cells are in the same
        // order as the columns from GetTableColumns, and only the function cell is bold.
        foreach (var item in Context.Referees)
        {
            var row = new PdfRow
            {
                new PdfTextCell(item.Function, BaseFonts.TextBoldFont).SetHorizontalAlign((int)ColumnFunction.Alignment).SetPaddingLeft(ColumnFunction.MarginLeft).SetPaddingRight(ColumnFunction.MarginRight),
                new PdfTextCell(item.Name).SetHorizontalAlign((int)ColumnName.Alignment).SetPaddingLeft(ColumnName.MarginLeft).SetPaddingRight(ColumnName.MarginRight),
                new PdfTextCell(item.Club).SetHorizontalAlign((int)ColumnClub.Alignment).SetPaddingLeft(ColumnClub.MarginLeft).SetPaddingRight(ColumnClub.MarginRight),
                new PdfTextCell(item.Qualification).SetHorizontalAlign((int)ColumnQualification.Alignment).SetPaddingLeft(ColumnQualification.MarginLeft).SetPaddingRight(ColumnQualification.MarginRight)
            };
            table.AddRow(row);
        }

        document.Add(table);
    }

    /// <summary>
    /// Width and visibility go straight to PdfColumn; HeaderAlignment, rather than Alignment, sets
    /// the header text.
    /// </summary>
    private List<PdfColumn> GetTableColumns()
    {
        return
        [
            new PdfColumn(ColumnFunction.Header, ColumnFunction.Width, ColumnFunction.IsVisible) {  Alignment = (int)ColumnFunction.HeaderAlignment, PaddingLeft = ColumnFunction.MarginLeft, PaddingRight = ColumnFunction.MarginRight },
            new PdfColumn(ColumnName.Header, ColumnName.Width, ColumnName.IsVisible) {  Alignment = (int)ColumnName.HeaderAlignment, PaddingLeft = ColumnName.MarginLeft, PaddingRight = ColumnName.MarginRight },
            new PdfColumn(ColumnClub.Header, ColumnClub.Width, ColumnClub.IsVisible) {  Alignment = (int)ColumnClub.HeaderAlignment, PaddingLeft = ColumnClub.MarginLeft, PaddingRight = ColumnClub.MarginRight },
            new PdfColumn(ColumnQualification.Header, ColumnQualification.Width, ColumnQualification.IsVisible) {  Alignment = (int)ColumnQualification.HeaderAlignment, PaddingLeft = ColumnQualification.MarginLeft, PaddingRight = ColumnQualification.MarginRight }
        ];
    }

}
