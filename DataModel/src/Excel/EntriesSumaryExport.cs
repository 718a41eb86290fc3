/*
 * Exports a count summary workbook: one worksheet with a two-row header, one row per club and a
 * closing total row. The summary is computed once in the constructor and kept in Summary, so
 * Export writes those figures even if the underlying data changes later. PrintFee can be changed
 * after construction and adds a fee column to both the header and the rows.
 */
using DataModel.Services;
using RalteVik.OpenXml;

namespace DataModel.Excel;

public class EntriesSumaryExport
{
    public EntriesSumaryExport(bool printFee, SummaryCalculator calculator)
    {
        PrintFee = printFee;
        // Uses the first summary from Calculate(null); First throws InvalidOperationException if
        // the calculator returns an empty sequence.
        Summary = calculator.Calculate(null).First();
    }

    public Data.EntriesSummary Summary { get; }
    public bool PrintFee { get; set; }

    public void Export(string filePath)
    {
        ExcelFile file = new();

        var summarySheet = file.AddWorksheet("Počty");
        CreateSumaryTable(summarySheet);

        file.SaveToFile(filePath);
    }

    private void CreateSumaryTable(Worksheet tab)
    {
        var table = tab.AddTable();
        AddHeaderRows(table);

        foreach (var club in Summary.Summaries)
        {
            AddSummaryRow(table, club);
        }

        // The total row follows all club rows and uses the same column layout.
        AddSummaryRow(table, Summary.TotalSummary);
    }

    private void AddHeaderRows(Table table)
    {
        // Centered alignment with no font override.
        CellStyle headerStyle = new CellStyle(null, DocumentFormat.OpenXml.Spreadsheet.HorizontalAlignmentValues.Center);

        var topHeaderRow = table.AddRow();
        // The blank cell sits above the club column; the four captions then span three columns
        // each, covering the twelve count columns.
        topHeaderRow.AddCell("");
        var c1 = topHeaderRow.AddCell("Přihlášení závodníci");
        c1.Colspan = 3;
        c1.CellStyle = headerStyle;
        var c2 = topHeaderRow.AddCell("Přihlášené starty");
        c2.Colspan = 3;
        c2.CellStyle = headerStyle;
        var c3 = topHeaderRow.AddCell("Přijatí závodníci");
        c3.Colspan = 3;
        c3.CellStyle = headerStyle;
        var c4 = topHeaderRow.AddCell("Přijaté starty");
        c4.Colspan = 3;
        c4.CellStyle = headerStyle;

        var row = table.AddRow();
        row.AddCell("Klub").CellStyle = headerStyle;
        // Four passes give twelve sub-headers whose order matches the male, female and total
        // counts that AddSummaryRow writes in each group.
        for (int i = 0; i < 4; i++)
        {
            row.AddCell("Muži").CellStyle = headerStyle;
            row.AddCell("Ženy").CellStyle = headerStyle;
            row.AddCell("Celkem").CellStyle = headerStyle;
        }

        if (PrintFee)
        {
            // The fee header exists only on the second row; the top row has no caption above it.
            row.AddCell("Startovné").CellStyle = headerStyle;        
        }

        // An empty row separates the header from the data rows.
        table.AddRow();
    }

    private void AddSummaryRow(Table table, Data.ClubSummary summary)
    {
        var row = table.AddRow();
        // A summary with no club gets an empty, but still bold and right-aligned, name cell.
        row.AddCell(summary.Club?.ShortName ?? "").CellStyle = new CellStyle(new Font(bold: true), DocumentFormat.OpenXml.Spreadsheet.HorizontalAlignmentValues.Right);
        row.AddCell(summary.MaleCompetitors.ToString());
        row.AddCell(summary.FemaleCompetitors.ToString());
        row.AddCell(summary.TotalCompetitors.ToString());

        row.AddCell(summary.MaleEntries.ToString());
        row.AddCell(summary.FemaleEntries.ToString());
        row.AddCell(summary.TotalEntries.ToString());

        row.AddCell(summary.AcceptedMaleCompetitors.ToString());
        row.AddCell(summary.AcceptedFemaleCompetitors.ToString());
        row.AddCell(summary.AcceptedTotalCompetitors.ToString());

        row.AddCell(summary.AcceptedMaleEntries.ToString());
        row.AddCell(summary.AcceptedFemaleEntries.ToString());
        row.AddCell(summary.AcceptedTotalEntries.ToString());

        if (PrintFee)
        {
            // The fee is written as text with a currency suffix, so the spreadsheet does not treat
            // it as a number.
            row.AddCell(summary.TotalFee + " Kč");
        }
    }
}
