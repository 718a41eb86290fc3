/*
 * Builds the diploma printer for individual points. Each checked scoring in the view model is
 * looked up by id in the injected data context, and IndividualPointsManager computes its results.
 * All results are concatenated in list order and go with the template's page setting to
 * PdfIndividualPointsDiploma.
 */
using DataModel;
using DataModel.Pdf;
using SwimMeetManager.Core;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;

namespace SwimMeetManager.Services.Printing
{
	public class IndividualPointsDiplomaPrinterService : PrinterServiceBase
    {
	    private readonly IndividualPointsDiplomaViewModel settings;
	    private readonly DataContext context;
	    private readonly IndividualPointsManager pointsManager;

	    public override string DefaultPdfName => "Diplomy individuální bodování.pdf";

        public IndividualPointsDiplomaPrinterService(IndividualPointsDiplomaViewModel settings, DataContext context)
	    {
		    this.settings = settings;
		    this.context = context;
		    pointsManager = Repository.Resolve<IndividualPointsManager>();
	    }

	    protected override PdfPrintBase GetPrinter()
	    {
		    var results = new List<IndividualPointsResult>();
		    foreach (var p in settings.IndividualPoints.Where(x => x.IsChecked))
		    {
				var s = context.IndividualPointsSettings.TryFind(p.Id);
			    // A checked scoring that is not found aborts the whole print with an
			    // InvalidOperationException naming it, instead of being skipped.
			    if (s is null)
				    throw new InvalidOperationException($"Bodování {p.Name} nenalezeno");

			    var pResults = pointsManager.GetResults(s);
			    results.AddRange(pResults);

			}

		    var pageSetting = GetPageSetting(context.Competition.PrintSettings, settings.SelectedPrintTemplate);
			return new PdfIndividualPointsDiploma(pageSetting, results);
		}
    }
}
