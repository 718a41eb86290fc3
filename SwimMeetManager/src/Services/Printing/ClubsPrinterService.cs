/*
 * Builds the printer for the list of registered clubs. The view model's column and field choices
 * are mapped to a ClubsListPrintSettings, combined with the page setup from the selected template,
 * and passed to PdfClubList together with the dialog's title. The data context is resolved from
 * the Repository in the constructor.
 */
using DataModel;
using DataModel.Pdf;
using SwimMeetManager.Core;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;

namespace SwimMeetManager.Services.Printing;

public class ClubsPrinterService : PrinterServiceBase
{
    private readonly DataContext context;

    public ClubsPrinterService(ClubsViewModel settings)
    {
        Settings = settings;
        context = Repository.Resolve<DataContext>();
    }

    public override string DefaultPdfName { get => "Přihlášené kluby.pdf"; }

    private ClubsViewModel Settings { get; }

    protected override PdfPrintBase GetPrinter()
    {
        var pdfSettings = MapFromViewModel(Settings);
        var pageSetting = GetPageSetting(context.Competition.PrintSettings,
                                         Settings.SelectedPrintTemplate);

        return new PdfClubList(Settings.Title, pageSetting, pdfSettings);
    }

    /// <summary>
    /// Copies the view model's flags into the PDF settings. The contact, email, phone and web
    /// address fields are kept only in one-column layout. For example, OneColumn false with
    /// PrintEmail true yields printEmail false. Short name, name, country, address and region are
    /// copied as they are in either layout.
    /// </summary>
    private ClubsListPrintSettings MapFromViewModel(ClubsViewModel viewModel)
    {
        var oneColumn = viewModel.OneColumn;
        var printContact = oneColumn ? viewModel.PrintContact : false;
        var printEmail = oneColumn ? viewModel.PrintEmail : false;
        var printPhone = oneColumn ? viewModel.PrintPhone : false;
        var printWebUrl = oneColumn ? viewModel.PrintWebUrl : false;

        // Positional bool arguments: the order must match the ClubsListPrintSettings constructor,
        // or fields get swapped without any compile error.
        return new ClubsListPrintSettings(oneColumn,
                                          viewModel.PrintShortName,
                                          viewModel.PrintName,
                                          viewModel.PrintCountry,
                                          viewModel.PrintAddress,
                                          printContact,
                                          printEmail,
                                          printPhone,
                                          printWebUrl,
                                          viewModel.PrintRegion);
    }
}
