/*
 * Draws a fixed layout onto every page of an iTextSharp document as the page starts. When the
 * document opens, the page is split into a logo band at the top, a foot band at the bottom and a
 * main area between them, with a separator band above the foot. On each page start, the configured
 * texts and images of each band are placed in pixels from that band's top-left corner and
 * converted to points. Texts that carry tab-separated competitor data are drawn as tables instead.
 * An unlicensed copy gets a half-transparent image centred on the page, and drawing errors are
 * reported through an event instead of stopping the page.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using SwimMeetManager.Core;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using DataModel.Extensions;
using Image = System.Drawing.Image;
using Rectangle = iTextSharp.text.Rectangle;

namespace DataModel.Pdf.Base;

public class PdfPageEvent : PdfPageEventHelper
{
    /// <summary>
    /// At 96 px per inch, 20 px is 15 points; see SeparatorHeight.
    /// </summary>
    protected static readonly decimal SeparatorHeightPx = 20;
    private readonly Image NotLicensedImage;

    public PageSetting Setting { get; }

    private readonly LicenseManager licenseManager;
    public bool IsOnlyMain { get; set; }

    public Rectangle LogoSize { get; private set; }

    public Rectangle FootSize { get; private set; }

    public Rectangle MainSize { get; private set; }

    /// <summary>
    /// Zero when only the main area is printed, so MainSize then starts right at the top of the
    /// foot band.
    /// </summary>
    protected virtual float SeparatorHeight
    {
        get
        {   
            return IsOnlyMain ? 0f : (float)PixelsToPoints(SeparatorHeightPx);
        }
    }
    public string ProductName { get; }

    public string ProductWeb { get; }

    /// <summary>
    /// Both page events start with an empty handler, so they can be raised without a null check;
    /// PrintLayoutException has none and is invoked only when something subscribes.
    /// </summary>
    public event EventHandler<PdfEventArgs> StartPageBegin = delegate { };

    public event EventHandler<PdfEventArgs> StartPageEnd = delegate { };

    public event EventHandler<Exception> PrintLayoutException;


    /// <summary>
    /// Product name, version and web address are read once here from the resolved Settings; the
    /// license manager is kept so it can be checked on every page.
    /// </summary>
    public PdfPageEvent(PageSetting setting, Image notLicensed)
    {
        Setting = setting;
        NotLicensedImage = notLicensed;
        licenseManager = Repository.Resolve<LicenseManager>();
        Settings settings = Repository.Resolve<Settings>();
        ProductName = string.Format("{0} v{1}", settings.ApplicationName, settings.AssemblyVersion);
        ProductWeb = settings.Web;
    }

    /// <summary>
    /// The three bands are fixed from the page size when the document opens and reused for every
    /// page, so IsOnlyMain must be set before then for SeparatorHeight to count in MainSize.
    /// Example: on a page from 0 to 842 points with LogoHeight 100 px and FootHeight 40 px, the
    /// logo band spans 767 to 842, the foot band 0 to 30 and the main area 45 to 767.
    /// </summary>
    public override void OnOpenDocument(PdfWriter writer, Document document)
    {
        float logoHeightPt = (float)PixelsToPoints((decimal)Setting.LogoHeight);
        float footHeightPt = (float)PixelsToPoints((decimal)Setting.FootHeight);

        LogoSize = new Rectangle(
            document.PageSize.Left,
            document.PageSize.Top - logoHeightPt,
            document.PageSize.Right,
            document.PageSize.Top);

        FootSize = new Rectangle(
            document.PageSize.Left,
            document.PageSize.Bottom,
            document.PageSize.Right,
            document.PageSize.Bottom + footHeightPt);

        MainSize = new Rectangle(
            document.PageSize.Left,
            FootSize.Top + SeparatorHeight,
            document.PageSize.Right,
            LogoSize.Bottom);
    }

    /// <summary>
    /// StartPageBegin handlers run before anything is drawn. A layout failure goes to
    /// PrintLayoutException, or is dropped when nobody listens, and the page still gets
    /// StartPageEnd.
    /// </summary>
    public override void OnStartPage(PdfWriter writer, Document document)
    {
        StartPageBegin(this, new PdfEventArgs(writer, document));

        try
        {
            PrintLayout(document, writer);
        }
        catch (Exception ex)
        {
            PrintLayoutException?.Invoke(this, ex);
        }
        StartPageEnd(this, new PdfEventArgs(writer, document));
    }

    /// <summary>
    /// Texts go to the direct content above the page content and images to the content underneath.
    /// The watermark is drawn last at 0.5 opacity above everything.
    /// </summary>
    protected void PrintLayout(Document document, PdfWriter writer)
    {
        if (!IsOnlyMain)
        {
            // Separator
            PrintSeparator(document, writer);

            // Logo
            PrintTexts(writer, Setting.LogoTexts, LogoSize);
            PrintImages(writer, Setting.LogoImages, LogoSize);

            // Bottom
            PrintTexts(writer, Setting.FootTexts, FootSize);
            PrintImages(writer, Setting.FootImages, FootSize);
        }

        // Main
        PrintTexts(writer, Setting.MainTexts, MainSize);
        PrintImages(writer, Setting.MainImages, MainSize);

        if (!licenseManager.Valid)
        {
            PrintWatterMark(document, writer, NotLicensedImage, 0.5F);
        }
    }

    private void PrintTexts(PdfWriter writer, List<PrintText> texts, Rectangle rectangle)
    {
        foreach (PrintText printText in texts)
        {
            PdfContentByte cb = writer.DirectContent;

            // A non-empty CompetitorsText replaces the formatted text: it is laid out as a table
            // of CRLF-separated rows and tab-separated cells.
            if (string.IsNullOrEmpty(printText.CompetitorsText))
            {
                PrintText(cb, printText, printText.FormatedText, printText.Left, printText.Top, rectangle);
            }
            else
            {
                PrintTable(cb, printText, printText.CompetitorsText, printText.Left, printText.Top, printText.Width, rectangle);
            }
        }
    }

    private void PrintImages(PdfWriter writer, List<PrintImage> images, Rectangle rectangle)
    {
        // Images are drawn under the regular page content, and entries without image bytes are
        // skipped.
        PdfContentByte cb = writer.DirectContentUnder;
        foreach (PrintImage printImage in images.Where(img => img.Image != null))
        {
            PrintImage(cb, printImage, rectangle);
        }
    }

    private void PrintImage(PdfContentByte content, PrintImage printImage, Rectangle rectangle)
    {
        // The graphics state is saved only when a transparency is applied, and it is restored in
        // finally so a failing image does not leave later drawing transparent.
        bool hasOpacity = printImage.Opacity != 1;
        try
        {
            if (hasOpacity)
            {
                content.SaveState();
                PdfGState pdfGS = new()
                {
                    FillOpacity = (float)printImage.Opacity
                };
                content.SetGState(pdfGS);
            }

            using System.IO.Stream imageStream = new MemoryStream(printImage.Image);
            using Image original = printImage.Image.CreateBitmapImage();

            // The decoded bitmap is used only for its pixel size and resolution when scaling;
            // iTextSharp reads the same bytes itself.
            iTextSharp.text.Image img = iTextSharp.text.Image.GetInstance(imageStream);
            ScaleImage(img, printImage, original);

            float printImageLeftPt = (float)PixelsToPoints((decimal)printImage.Left);
            float printImageTopPt = (float)PixelsToPoints((decimal)printImage.Top);
            // SetAbsolutePosition takes the lower-left corner, while Top is measured down from the
            // band's top, so the scaled height is added. Example: band top 842, Top 40 px (30 pt)
            // and a scaled height of 60 pt put the image's bottom at 752.
            float absoluteTop = printImageTopPt + img.ScaledHeight;

            img.SetAbsolutePosition(rectangle.Left + printImageLeftPt, rectangle.Top - absoluteTop);
            img.Alignment = iTextSharp.text.Image.UNDERLYING;
            content.AddImage(img);
        }
        finally
        {
            if (hasOpacity)
            {
                content.RestoreState();
            }
        }
    }

    private void PrintWatterMark(Document document, PdfWriter writer, Image watermark, float opacity)
    {
        // NaN width and height make ScaleImage size the watermark from its own pixels and
        // resolution.
        PrintImage printImage = new(watermark.GetBytes())
        {
            Opacity = opacity,
            Width = double.NaN,
            Height = double.NaN
        };
        float imgWidth = (float)PixelsToPoints(watermark.Width);
        float imgHeight = (float)PixelsToPoints(watermark.Height);
        float documentWidth = document.PageSize.Width;
        float documentHeight = document.PageSize.Height;
        // Half the page size minus half the image size. Example: a watermark 400 px wide is 300
        // pt, so on a page 595 pt wide Left becomes 147.5.
        printImage.Left = documentWidth / 2 - imgWidth / 2;
        printImage.Top = documentHeight / 2 - imgHeight / 2;
        PrintImage(writer.DirectContent, printImage, document.PageSize);
    }

    private void ScaleImage(iTextSharp.text.Image img, PrintImage printImage, Image original)
    {
        // Normalises to 96 pixels per inch: a 300 dpi image 600 pixels wide counts as 192 pixels,
        // which is 144 points after conversion.
        float horizontalScaleFactor = 96.0F / original.HorizontalResolution;
        float verticalScaleFactor = 96.0F / original.VerticalResolution;

        float scaledWidth = (float)(printImage.Width.IsNaN() ? original.Width * horizontalScaleFactor : printImage.Width);
        float scaledHeight = (float)(printImage.Height.IsNaN() ? original.Height * verticalScaleFactor : printImage.Height);

        // When exactly one dimension is given, the other follows the image's aspect ratio: Width
        // 200 on an image 400 by 300 gives height 150. When both are given the image is stretched
        // to them, and when neither is given the resolution-scaled size is used.
        if (!printImage.Width.IsNaN() && printImage.Height.IsNaN())
        {
            // PrintImageのHeightがNaNであればscaledHeightを実イメージのアスペクト比を考慮したwidthの値で更新
            double factor = printImage.Width / img.Width;
            scaledHeight = (float)(img.Height * factor);
        }
        else if (printImage.Width.IsNaN() && !printImage.Height.IsNaN())
        {
            // PrintImageのWidthがNaNであればscaledWidthを実イメージのアスペクト比を考慮したheightの値で更新
            double factor = printImage.Height / img.Height;
            scaledWidth = (float)(img.Width * factor);
        }

        // Sizes up to here are in pixels; only the final size is converted to points.
        img.ScaleAbsolute((float)PixelsToPoints((decimal)scaledWidth), (float)PixelsToPoints((decimal)scaledHeight));
    }

    private void PrintSeparator(Document document, PdfWriter writer)
    {
        // The line sits on the document's bottom margin edge, and the three texts share the
        // SeparatorHeight band just below it, differing only in alignment.
        PdfContentByte cb = writer.DirectContent;
        cb.MoveTo(document.Left, document.Bottom);
        cb.LineTo(document.Right, document.Bottom);
        cb.Stroke();

        string product = string.Format("{0} ({1})", ProductName, ProductWeb);

        AddSeparatorText(document, cb, "Licence: " + licenseManager.LicenseName, PdfPCell.ALIGN_RIGHT);
        // The timestamp is taken each time a page starts, not once per document.
        AddSeparatorText(document, cb, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), PdfPCell.ALIGN_LEFT);
        AddSeparatorText(document, cb, product, PdfPCell.ALIGN_CENTER);

        // Debug builds also mark the top margin edge and a line SeparatorHeight below the bottom
        // margin edge.
        if (Env.IsDebug)
        {
            cb.MoveTo(document.Left, document.Top);
            cb.LineTo(document.Right, document.Top);
            cb.Stroke();

            cb.MoveTo(document.Left, document.Bottom - SeparatorHeight);
            cb.LineTo(document.Right, document.Bottom - SeparatorHeight);
            cb.Stroke();
        }
    }

    /// <summary>
    /// Positions and font size are in pixels relative to the top-left of rect and are converted to
    /// points here.
    /// </summary>
    private void PrintText(PdfContentByte cb, PrintText printText, string formatedText, double textLeft, double textTop, Rectangle rect)
    {
        if (string.IsNullOrEmpty(formatedText))
        {
            return;
        }

        float textFontSizePt = (float)PixelsToPoints((decimal)printText.FontSize);

        FontStyle fontStyle = GetFontStyle(printText);
        iTextSharp.text.Font font = BaseFonts.GetFont(printText.FontFamily, textFontSizePt, (int)fontStyle, printText.FontColor);

        float textWidth = font.BaseFont.GetWidthPoint(formatedText, textFontSizePt);
        float textHeight = textFontSizePt;
        float localleft = (float)PixelsToPoints((decimal)textLeft);
        float localtop = (float)PixelsToPoints((decimal)textTop);

        // Lines are split on CRLF only, and empty lines are dropped, so blank lines take no
        // vertical space.
        var formetedTextLines = formatedText.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
        if (formetedTextLines.Length > 1)
        {
            // 改行がある場合には、各行でホリゾンタル位置を指定して、PrintTextを再度実行
            double localSTop = textTop;
            // Each line starts one font size plus 2 pixels below the previous one. Example:
            // FontSize 16 px becomes 12 pt and back 16 px, so lines start at Top, Top+18 and
            // Top+36.
            double textHeigntAndSpace = (double)PointsToPixels((decimal)textHeight);
            foreach (string text in formetedTextLines)
            {
                PrintText(cb, printText, text, textLeft, localSTop, rect);
                localSTop += textHeigntAndSpace + 2d;
            }
            return;
        }

        Phrase p = new(formatedText, font);

        // Width
        if (printText.Width.IsNaN())
        {
            // Without a fixed width, right and centre alignment are taken relative to the width of
            // the unformatted Text. Example: with Text 50 pt wide and the formatted text 30 pt
            // wide, Right moves the left edge by 20 and Center by 10.
            if (printText.Category != PrintCategory.StaticText && printText.Align != Align.Left)
            {
                // StaticTextでは、printText.Textが空となるため、実行しない
                float orgWidth = font.BaseFont.GetWidthPoint(printText.Text, textFontSizePt);

                if (printText.Align == Align.Right)
                {
                    localleft = localleft + orgWidth - textWidth;
                }
                else if (printText.Align == Align.Center)
                {
                    localleft = localleft + (orgWidth / 2) - (textWidth / 2);
                }
            }
            textWidth += 0.1f;
        }
        else
        {
            textWidth = (float)PixelsToPoints((decimal)printText.Width);
        }

        float rectLeft = rect.Left + localleft;
        // The box is one font size tall and starts one font size below the requested top. Example:
        // 12 pt text at top 30 pt in a band whose top is 842 gives a box from 788 to 800.
        float rectBottom = rect.Top - localtop - textHeight - textHeight;
        float rectRight = rect.Left + localleft + textWidth;
        float rectTop = rect.Top - localtop - textHeight;

        ColumnText ct = new(cb);
        ct.SetSimpleColumn(p, rectLeft, rectBottom, rectRight, rectTop, 0, GetAlign(printText.Align));
        ct.Go();
    }

    /// <summary>
    /// Anything other than Right or Center maps to left.
    /// </summary>
    private int GetAlign(Align align)
    {
        return align switch
        {
            Align.Right => PdfPCell.ALIGN_RIGHT,
            Align.Center => PdfPCell.ALIGN_CENTER,
            _ => PdfPCell.ALIGN_LEFT,
        };
    }

    /// <summary>
    /// The value is parsed as a System.Drawing.FontStyle name, including combinations like "Bold,
    /// Italic"; a null, empty or unrecognised value leaves Regular (0).
    /// </summary>
    private FontStyle GetFontStyle(PrintText printText)
    {
        FontStyle fontStyle = 0;
        if (!string.IsNullOrEmpty(printText.FontStyle))
        {
            Enum.TryParse(printText.FontStyle, out fontStyle);
        }
        return fontStyle;
    }

    private void PrintTable(PdfContentByte canvas, PrintText printText, string table, double tableLeft, double tableTop, double width, Rectangle rect)
    {
        // Rows are split on CRLF with empty lines dropped, and cells on tabs with empty cells
        // kept, so column positions survive blank values.
        var tableLines = table.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
        List<string[]> records = new();
        foreach (string tableLine in tableLines)
        {
            string[] columns = tableLine.Split(new string[] { "\t" }, StringSplitOptions.None);
            records.Add(columns);
        }

        if (records.Count() == 0)
        {
            return;
        }

        var firstRow = records.First();

        // 列数が0であれば、return 今後も列数は変わらないとみなす
        if (firstRow.Count() == 0)
        {
            return;
        }

        float textFontSizePt = (float)PixelsToPoints((decimal)printText.FontSize);

        FontStyle fontStyle = GetFontStyle(printText);
        iTextSharp.text.Font font = BaseFonts.GetFont(printText.FontFamily, textFontSizePt, (int)fontStyle, printText.FontColor);

        float localleft = (float)PixelsToPoints((decimal)tableLeft);
        float localtop = (float)PixelsToPoints((decimal)tableTop);
        // Converted to points, with NaN taken as 0; it is used only when printText.Width is set.
        width = (float)PixelsToPoints(width.IsNaN() ? 0 : (decimal)width);

        // Height
        float tableHeight = 0f;

        // Width,Cols
        float rectLeft = rect.Left + localleft;
        // The table's top-left corner is placed at the given offsets inside rect.
        float rectTop = rect.Top - localtop - tableHeight;

        // Each column's natural width is the widest cell in that column. A row shorter than the
        // first row counts as empty in its missing columns.
        float[] widths = new float[firstRow.Length];
        for (int i = 0; i < firstRow.Length; i++)
        {
            foreach (string[] record in records)
            {
                float width1 = font.BaseFont.GetWidthPoint(i < record.Length ? record[i] : string.Empty, textFontSizePt);
                widths[i] = Math.Max(widths[i], width1);
            }
        }

        // The natural widths act as relative widths; TotalWidth then sets the real column sizes.
        PdfTable table1 = new(widths);
        if (printText.Width.IsNaN())
        {
            // Without a fixed width, the table runs from its left offset to the right edge of
            // rect.
            float useableWidth = rect.Width - localleft;
            table1.TotalWidth = useableWidth;
        }
        else
        {
            table1.TotalWidth = (float)width;
        }

        // Each row must have as many cells as the first row, because PdfTable.AddRow checks cells
        // against its columns and throws otherwise. Nothing of the table is then drawn, and
        // OnStartPage reports the exception through PrintLayoutException.
        foreach (string[] record in records)
        {
            var row = new PdfRow();
            foreach (string column in record)
            {
                row.Add(new PdfTextCell(column, font).SetHorizontalAlign(GetAlign(printText.Align)));
            }
            table1.AddRow(row);
        }

        // WriteSelectedRows draws at an absolute top-left position on the canvas, which is why
        // TotalWidth has to be set first.
        table1.WriteSelectedRows(0, table1.Rows.Count, rectLeft, rectTop, canvas);
    }

    /// <summary>
    /// The text column spans from SeparatorHeight to twice SeparatorHeight below the bottom margin
    /// edge.
    /// </summary>
    private void AddSeparatorText(Document document, PdfContentByte cb, string text, int align)
    {
        ColumnText ct = new(cb);
        ct.SetSimpleColumn(new Phrase(text, BaseFonts.SmallFont), document.Left,
            document.Bottom - SeparatorHeight,
            document.Right,
            document.Bottom - SeparatorHeight - SeparatorHeight, -5, align);
        ct.Go();
    }

    /// <summary>
    /// 96 pixels and 72 points per inch, so 20 px is 15 pt; PointsToPixels is the inverse.
    /// </summary>
    protected decimal PixelsToPoints(decimal pixels)
    {
        return pixels * 72 / 96;
    }

    protected decimal PointsToPixels(decimal points)
    {
        return points * 96 / 72;
    }
}
