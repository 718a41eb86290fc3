/*
 * Base for the print services: each subclass supplies a default PDF name and a printer, and Print,
 * Save and SaveAs each build a fresh printer through GetPrinter before using it.
 */
using DataModel;
using DataModel.Pdf;
using SwimMeetManager.Core;
using SwimMeetManager.Core.Services;
using SwimMeetManager.Data;
using SwimMeetManager.Printing;
using SwimMeetManager.Views.Wpf.Services;

namespace SwimMeetManager.Services.Printing;

public abstract class PrinterServiceBase : IPrinterService
{
    public abstract string DefaultPdfName { get; }

    protected abstract PdfPrintBase GetPrinter();

    public void Print(string printer)
    {
        GetPrinter().ShowPreview(printer);
    }

    public void Save()
    {
        GetPrinter().ShowPreview(DefaultPdfName, string.Empty);
    }

    public void SaveAs()
    {
        // The file goes where the user chooses, under the default name, and then opens.
        var path = Repository.Resolve<IDialogService>().ShowSaveFile(DefaultPdfName, FileFilters.PdfFiles);
        // A null path means the user cancelled, so no printer is built.
        if (path != null)
        {
            GetPrinter().SaveAs(path, string.Empty);
        }
    }

    protected virtual PageSetting GetPageSetting(PrintSettings printSettings, string name)
    {
        var settings = printSettings.Templates.FirstOrDefault(x => x.Name == name);

        // When no template has the given name, a new PageSetting named Default with zero logo and
        // footer height is returned; it is not added to the templates.
        if (settings == null)
        {
            settings = new PageSetting();
            settings.LogoHeight = 0;
            settings.FootHeight = 0;
            settings.Name = "Default";
        }

        return settings;
    }
}
