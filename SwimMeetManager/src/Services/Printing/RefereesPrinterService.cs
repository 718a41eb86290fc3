/*
 * Builds the PDF printer for the referees list from the page title, the chosen page template and
 * four column layouts taken from the view model. The data context is resolved from the repository
 * once, in the constructor.
 */
using DataModel;
using DataModel.Pdf;
using SwimMeetManager.Core;
using SwimMeetManager.Printing;
using SwimMeetManager.Views.Wpf.Services;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;
using Column = DataModel.Column;

namespace SwimMeetManager.Services.Printing;

public class RefereesPrinterService : PrinterServiceBase
{
    private readonly DataContext context;

    public RefereesPrinterService(RefereesViewModel settings)
    {
        Settings = settings;
        context = Repository.Resolve<DataContext>();
    }
    public override string DefaultPdfName => "Rozhodčí.pdf";

    public RefereesViewModel Settings { get; }

    protected override PdfPrintBase GetPrinter()
    {
        var columnFunction = MapColumn(Settings.ColumnFunction);
        var columnName = MapColumn(Settings.ColumnName);
        var columnClub = MapColumn(Settings.ColumnClub);
        var columnQualification = MapColumn(Settings.ColumnQualification);

        var printSettings = GetPageSetting(context.Competition.PrintSettings, Settings.SelectedPrintTemplate);

        return new PdfReferees(Settings.PageTitle, printSettings, columnFunction, columnName, columnClub, columnQualification);
    }

    /// <summary>
    /// Converts a column view model to a print Column, casting width and right margin to float and
    /// both alignments to TextAlignment. A null model gives a hidden column at position 0 with an
    /// empty title and zero sizes.
    /// </summary>
    private Column MapColumn(Views.Wpf.ViewModels.Printing.ColumnViewModel model)
    {
        if (model != null)
            return new Column(model.Position, model.Title, (float)model.Width,
                (float)model.MarginRight, (TextAlignment)model.Align, (TextAlignment)model.HeaderAlign, model.Visible);
        return new Column(0, string.Empty, 0, 0, 0, 0, false);
    }
}
