/*
 * Builds the summary counts PDF printer. The ticked categories are resolved from the data context
 * and passed to SummaryCalculator. Its summaries, the page setup from the selected template and
 * the title, club fee and separate pages flags go to PdfSummary.
 */
using System.Linq;
using DataModel;
using DataModel.Data;
using DataModel.Services;
using DataModel.Pdf;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;

namespace SwimMeetManager.Services.Printing;

public class CountsPrinterService(CountsViewModel settings,
                                  DataContext context,
                                  SummaryCalculator summaryCalculator) : PrinterServiceBase
{
    private readonly DataContext context = context;
    private readonly SummaryCalculator summaryCalculator = summaryCalculator;

    public override string DefaultPdfName { get => "Počty.pdf"; }

    private CountsViewModel Settings { get; } = settings;

    protected override PdfPrintBase GetPrinter()
    {
        // OfType<Category> drops the nulls that TryFind returns for ids no longer in the context,
        // so the calculator gets only existing categories.
        var categories = Settings.Categories
                   .Where(c => c.IsChecked)
                   .Select(c => context.Categories.TryFind(c.Id))
                   .OfType<Category>()
                   .ToList();

        // The calculator receives exactly the resolved categories. With none ticked it is called
        // with an empty list.
        var summaries = summaryCalculator.Calculate(categories);

        var pageSetting = GetPageSetting(context.Competition.PrintSettings,
                                         Settings.SelectedPrintTemplate);

        return new PdfSummary(summaries,
                              pageSetting,
                              Settings.Title,
                              Settings.PrintClubFee,
                              Settings.SeparatePages);
    }
}
