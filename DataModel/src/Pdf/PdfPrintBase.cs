/*
 * Base class for the application's PDF reports. It sets up an iTextSharp document from a paper
 * size and page setting, runs the subclass's Print to fill it, and then either sends the file to a
 * printer or opens it. SaveAs is the single path: it sizes the margins, hooks page events that
 * refresh page-number texts and gather layout exceptions, makes sure the document is closed even
 * when Print fails, and reports failures through a dialog or the service log. Services come from
 * Repository both in the constructor and in field initializers. It also provides shared helpers
 * for header-row borders, event record tables and pixel-to-point conversion.
 */
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using DataModel.Data;
using DataModel.Extensions;
using DataModel.Localizations;
using DataModel.Pdf.Base;
using DataModel.Services;
using SwimMeetManager.Core;
using SwimMeetManager.Core.Services;
using Document = iTextSharp.text.Document;
using Element = iTextSharp.text.Element;
using PdfPRow = iTextSharp.text.pdf.PdfPRow;
using PdfWriter = iTextSharp.text.pdf.PdfWriter;
using Rectangle = iTextSharp.text.Rectangle;

namespace DataModel.Pdf;

public abstract class PdfPrintBase
{
    private const string PdfPrinterFileName = "PDFtoPrinter.exe";
    /// <summary>
    /// Separator height in pixels; SeparatorHeight converts it to 15 points.
    /// </summary>
    protected const decimal SeparatorHeightPx = 20;

    protected abstract void Print(Document document, PdfWriter writer);

    protected ILocalizationManager LocalizationManager { get; }
    protected PrintLocalization Localization { get; }
    protected IServiceLogger ServiceLog { get; }
    protected Settings Settings { get; }

    protected DataContext Context { get; }
    protected CompetitionInfo Competition { get { return Context.Competition; } }
    protected virtual PageSetting PageSetting { get; }
    protected virtual Rectangle PageSize { get; }
    protected virtual float SeparatorHeight { get { return (float)PixelsToPoints(SeparatorHeightPx); } }
    public virtual bool IsOnlyMain { get { return false; } }

    /// <summary>
    /// These are resolved when the object is created, so Repository must already be able to provide
    /// them.
    /// </summary>
    private readonly ApplicationDirectory applicationDirectory = Repository.Resolve<ApplicationDirectory>();
    private readonly TempFileService tempFile = Repository.Resolve<TempFileService>();
    private readonly IDialogService dialogService = Repository.Resolve<IDialogService>();
    /// <summary>
    /// Layout exceptions raised during page events. They are not thrown; SaveAs logs them once at
    /// the end and then clears the list.
    /// </summary>
    private readonly List<Exception> exceptions = [];

    protected PdfPrintBase(PaperSizeType paperSize, PageSetting pageSetting)
    {
        PageSetting = pageSetting;
        PageSize = GetPageSize(paperSize);
        Context = Repository.Resolve<DataContext>();
        Settings = Repository.Resolve<Settings>();
        LocalizationManager = Repository.Resolve<ILocalizationManager>();
        Localization = LocalizationManager.Localization;
        ServiceLog = Repository.Resolve<IServiceLogger>();
    }

    public string ShowPreview(string printerName)
    {
        return ShowPreview(null, printerName);
    }

    /// <summary>
    /// Writes the PDF to a temporary file and returns its path; with an empty printer name, SaveAs
    /// also opens the file.
    /// </summary>
    public string ShowPreview(string? fileName, string printerName)
    {
        var path = tempFile.GetTempFileName(fileName, ".pdf");
        SaveAs(path, printerName);
        return path;
    }

    public void SaveAs(string filePath, string printerName)
    {
        var logoHeight = (float)PixelsToPoints(PageSetting.LogoHeight);
        var footSize = (float)PixelsToPoints(PageSetting.FootHeight);
        // Left and right margins are fixed at 20 pt. The top margin is the logo height, and the
        // bottom margin leaves room for the footer plus the separator. For example, FootHeight 40
        // px gives 30 + 15 = 45 pt.
        var document = new Document(PageSize, 20f, 20f, logoHeight, footSize + SeparatorHeight);
        var isSuccess = false;
        var image = global::DataModel.Properties.Resources.NotLicensedPng.CreateBitmapImage();

        try
        {
            using var fs = new FileStream(filePath, FileMode.Create, FileAccess.Write);
            using var writer = PdfWriter.GetInstance(document, fs);

            var pageEvent = new PdfPageEvent(PageSetting, image);
            pageEvent.StartPageBegin += (s, e) => OnStartPage(e.Document, e.Writer);
            pageEvent.StartPageEnd += (s, e) => OnEndPage(e.Document, e.Writer);
            pageEvent.PrintLayoutException += OnPrintLayoutException;
            pageEvent.IsOnlyMain = IsOnlyMain;
            writer.PageEvent = pageEvent;

            // Holds a failure from Print so that the document can still be closed before it is
            // rethrown.
            Exception? ex = null;
            document.Open();

            try
            {
                Print(document, writer);
            }
            catch (Exception e)
            {
                ex = e;
            }
            finally
            {
                try
                {
                    document.Close();
                }
                catch (Exception subex)
                {
                    if (ex is not null)
                    {
                        // Both Close and Print failed, so the two exceptions travel together, with
                        // the Close failure listed first.
                        throw new AggregateException([subex, ex]);
                    }
                    else
                    {
                        throw;
                    }
                }
            }

            if (ex is not null)
            {
                // Rethrows the Print failure while keeping its original stack trace.
                ExceptionDispatchInfo.Capture(ex).Throw();
            }

            isSuccess = true;
        }
        catch (IOException ex) when (ex.Message == "The document has no pages.")
        {
            dialogService.ShowError($"Vygenerovaný dokument nemá žádné stránky.");
        }
        catch (IOException ex)
        {
            dialogService.ShowError($"{ex.Message}");
        }
        catch (Exception ex)
        {
            Task.Run(() => ServiceLog.LogErrorAsync(ex)).GetAwaiter().GetResult();
            throw;
        }
        finally
        {
            // Runs whether or not SaveAs succeeded, so collected layout exceptions are logged as
            // one aggregate and do not carry over into the next call.
            if (exceptions.Count > 0)
            {
                var aggregatedException = new AggregateException("Silent exception", exceptions);
                Task.Run(() => ServiceLog.LogErrorAsync(aggregatedException)).GetAwaiter().GetResult();
                exceptions.Clear();
            }
        }

        // Reached only when no exception occurred; after a reported IOException, nothing is
        // printed or opened.
        if (isSuccess)
        {
            PrintOrShowPdfInternal(filePath, printerName);
        }
    }

    private void PrintOrShowPdfInternal(string filePath, string printerName)
    {
        // A non-empty printer name sends the file to PDFtoPrinter.exe from the application
        // directory with the file and printer as arguments. Otherwise the shell opens the PDF with
        // its associated program.
        var toPrinter = !String.IsNullOrEmpty(printerName);
        var process = new Process();

        if (toPrinter)
        {
            var pdfPrinterExe = applicationDirectory.GetFilePath(PdfPrinterFileName);
            process.StartInfo.FileName = pdfPrinterExe;
            process.StartInfo.ArgumentList.Add(filePath);
            process.StartInfo.ArgumentList.Add(printerName);
            process.Start();
            process.WaitForInputIdle();
        }
        else
        {
            process.StartInfo.FileName = filePath;
            process.StartInfo.UseShellExecute = true;
            process.Start();
        }
    }

    private void OnPrintLayoutException(object? sender, Exception ex)
    {
        // Duplicates, meaning the same message and stack trace, are stored only once, so a fault
        // that repeats on every page is logged once.
        if (!this.exceptions.Any(e => e.Message == ex.Message && e.StackTrace == ex.StackTrace))
        {
            this.exceptions.Add(ex);
        }
    }

    protected virtual void OnStartPage(Document document, PdfWriter writer)
    {
        // Collects logo, main and footer texts so every page-number text in them is updated at the
        // start of each page. This changes the PrintText objects held by PageSetting.
        var list = new List<PrintText>(PageSetting.LogoTexts.Count + PageSetting.MainTexts.Count + PageSetting.FootTexts.Count);
        list.AddRange(PageSetting.LogoTexts);
        list.AddRange(PageSetting.MainTexts);
        list.AddRange(PageSetting.FootTexts);

        foreach (var item in list)
        {
            if (item.Category == PrintCategory.PageNumber)
            {
                item.Parameters = [writer.PageNumber];
            }
        }
    }

    protected virtual void OnEndPage(Document document, PdfWriter writer)
    {
    }

    /// <summary>
    /// Puts the default border on the top and bottom of every cell and on the outer left and right
    /// edges. Null entries in the row are skipped, and a row with no cells returns early so First
    /// and Last always have an element.
    /// </summary>
    protected virtual void SetHeaderRowBorders(PdfPRow row)
    {
        var cells = row.GetCells().Where(c => c is not null).ToList();
        if (cells.Count == 0)
        {
            return;
        }

        foreach (var item in cells)
        {
            var rect = (Rectangle)item;
            rect.BorderWidthTop = PdfCell.DefaultBorderWidth;
            rect.BorderWidthBottom = PdfCell.DefaultBorderWidth;
        }

        ((Rectangle)cells.First()).BorderWidthLeft = PdfCell.DefaultBorderWidth;
        ((Rectangle)cells.Last()).BorderWidthRight = PdfCell.DefaultBorderWidth;
    }

    protected virtual PdfTable GetEventRecordsTable(Event evt)
    {
        var table = new PdfTable([new PdfColumn("Rekord", 100f), new PdfColumn("Jméno", 200f), new PdfColumn("Klub", 100f), new PdfColumn("Rok", 50f), new PdfColumn("Čas", 50f)]);

        // Only records marked for printing whose pool length matches the competition's pool are
        // listed, one row per record returned for this event.
        foreach (var item in Settings.Records.Where(r => r.Print && Competition.PoolLength == r.PoolLength))
        {
            foreach (var item2 in item.GetRecords(evt))
            {
                // For distances containing an X, in either case, only FirstName is printed;
                // otherwise the full name is printed.
                var name = item2.Distance.ToUpper().Contains("X") ? item2.FirstName : $"{item2.FirstName} {item2.LastName}";
                var row = new PdfRow
                {
                    new PdfTextCell(item.ShortName, BaseFonts.TextBoldFont).SetHorizontalAlign(Element.ALIGN_RIGHT).SetPaddingRight(5f),
                    new PdfTextCell(name),
                    new PdfTextCell(item2.Club),
                    new PdfTextCell(item2.Year),
                    new PdfTextCell(item2.Time, BaseFonts.TextBoldFont)
                };
                table.AddRow(row);
            }
        }
        return table;
    }

    protected decimal PixelsToPoints(decimal pixels)
    {
        var dpi = 72;
        var defaultDPI = 96;

        // Converts at 72 points per inch against 96 pixels per inch, so 20 px becomes 15 pt.
        var points = pixels * dpi / defaultDPI;
        return points;
    }

    private Rectangle GetPageSize(PaperSizeType paperSizeType)
    {
        switch (paperSizeType)
        {
            case PaperSizeType.A2:
                return iTextSharp.text.PageSize.A2;
            case PaperSizeType.A3:
                return iTextSharp.text.PageSize.A3;
            case PaperSizeType.A4:
                return iTextSharp.text.PageSize.A4;
            case PaperSizeType.A5:
                return iTextSharp.text.PageSize.A5;
            case PaperSizeType.A6:
                return iTextSharp.text.PageSize.A6;
            case PaperSizeType.A2Landscape:
                // Rotate swaps width and height to give the landscape sheet; any size not listed
                // throws.
                return iTextSharp.text.PageSize.A2.Rotate();
            case PaperSizeType.A3Landscape:
                return iTextSharp.text.PageSize.A3.Rotate();
            case PaperSizeType.A4Landscape:
                return iTextSharp.text.PageSize.A4.Rotate();
            case PaperSizeType.A5Landscape:
                return iTextSharp.text.PageSize.A5.Rotate();
            case PaperSizeType.A6Landscape:
                return iTextSharp.text.PageSize.A6.Rotate();
            default:
                throw new ArgumentOutOfRangeException(nameof(paperSizeType), paperSizeType, null);
        }
    }
}
