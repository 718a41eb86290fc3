/*
 * Builds the printer for individual points performances from the checked scorings, the page title,
 * the separate-pages and print-events flags, a two-column choice and the template's page setting.
 */
using System.Linq;
using DataModel;
using DataModel.Pdf;
using SwimMeetManager.Views.Wpf.Enums;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;

namespace SwimMeetManager.Services.Printing
{
	public class IndividualPointsPrinterService : PrinterServiceBase
    {
        public IndividualPointsPrinterService(IndividualPointsViewModel settings, DataContext context)
        {
            Settings = settings;
            this.context = context;
        }

        public override string DefaultPdfName => "Bodové výkony jednotlivců.pdf";
		public IndividualPointsViewModel Settings { get; }
        private readonly DataContext context;

        protected override PdfPrintBase GetPrinter()
        {
            var s = Settings.IndividualPoints.Where(x => x.IsChecked)
                .Select(x => context.IndividualPointsSettings.TryFind(x.Id)).OfType<PointsIndividualSettings>().ToList();
            var twoColumns = Settings.Columns == ColumnsType.Two;
            var pageSetting = GetPageSetting(context.Competition.PrintSettings, Settings.SelectedPrintTemplate);
            return new PdfIndividualPointsResults(s, pageSetting, Settings.PageTitle, Settings.SeparatePages, twoColumns, Settings.PrintEvents);
        }
    }
}
