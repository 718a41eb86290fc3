// Stand-in for the RalteVik.OpenXml library (see ExcelFile.cs): cell styles and fonts, and the
// workbook style sheet they are written to.
using S = DocumentFormat.OpenXml.Spreadsheet;

namespace RalteVik.OpenXml;

public class CellStyle
{
    public CellStyle(Font? font, S.HorizontalAlignmentValues? horizontalAlignment = null)
    {
        Font = font;
        HorizontalAlignment = horizontalAlignment;
    }

    public Font? Font { get; }

    public S.HorizontalAlignmentValues? HorizontalAlignment { get; }
}

public class Font
{
    /// <param name="bold">bold type</param>
    /// <param name="size">size in points, or null for the default 11</param>
    public Font(bool bold = false, double? size = null)
    {
        Bold = bold;
        Size = size;
    }

    public bool Bold { get; }

    public double? Size { get; }
}

/// <summary>
/// Collects the distinct styles used in a workbook; index 0 is the default style.
/// </summary>
internal class StyleSheetBuilder
{
    private const double DefaultFontSize = 11;

    private readonly List<(bool Bold, double Size)> fonts = new() { (false, DefaultFontSize) };
    private readonly List<(int FontId, S.HorizontalAlignmentValues? Alignment)> formats = new() { (0, null) };

    public uint GetIndex(CellStyle? style)
    {
        if (style == null)
        {
            return 0;
        }

        var font = (style.Font?.Bold ?? false, style.Font?.Size ?? DefaultFontSize);
        int fontId = fonts.IndexOf(font);
        if (fontId < 0)
        {
            fonts.Add(font);
            fontId = fonts.Count - 1;
        }

        var format = (fontId, style.HorizontalAlignment);
        int formatId = formats.IndexOf(format);
        if (formatId < 0)
        {
            formats.Add(format);
            formatId = formats.Count - 1;
        }

        return (uint)formatId;
    }

    public S.Stylesheet Build()
    {
        var fontElements = fonts.Select(f =>
        {
            var font = new S.Font();
            if (f.Bold)
            {
                font.Append(new S.Bold());
            }

            font.Append(new S.FontSize { Val = f.Size }, new S.FontName { Val = "Calibri" });
            return font;
        });

        var cellFormats = formats.Select(f =>
        {
            var format = new S.CellFormat { FontId = (uint)f.FontId, FillId = 0, BorderId = 0, FormatId = 0, ApplyFont = f.FontId > 0 };
            if (f.Alignment != null)
            {
                format.Append(new S.Alignment { Horizontal = f.Alignment.Value });
                format.ApplyAlignment = true;
            }

            return format;
        });

        return new S.Stylesheet(
            new S.Fonts(fontElements) { Count = (uint)fonts.Count },
            new S.Fills(new S.Fill(new S.PatternFill { PatternType = S.PatternValues.None }), new S.Fill(new S.PatternFill { PatternType = S.PatternValues.Gray125 })) { Count = 2 },
            new S.Borders(new S.Border(new S.LeftBorder(), new S.RightBorder(), new S.TopBorder(), new S.BottomBorder(), new S.DiagonalBorder())) { Count = 1 },
            new S.CellStyleFormats(new S.CellFormat { FontId = 0, FillId = 0, BorderId = 0 }) { Count = 1 },
            new S.CellFormats(cellFormats) { Count = (uint)formats.Count });
    }
}
