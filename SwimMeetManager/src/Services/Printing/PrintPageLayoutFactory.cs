/*
 * Opens the print settings window with the competition's current print settings and images. The
 * edited settings are written back to the competition only when the dialog returns true, so
 * cancelling leaves them as they were.
 */
using DataModel;
using DataModel.Configuration;
using DataModel.Serialization;
using SwimMeetManager.Printing;
using RalteVik.PrintPageLayout;

namespace SwimMeetManager.Services.Printing;

public class PrintPageLayoutFactory(DataContext context, DataModel.Settings settings, DiplomaSerializer diplomaSerializer)
{
    public void ShowPrintSettings()
    {
        RalteVik.PrintPageLayout.Settings.PreviewPlaceholders = !settings.App.DisablePreviewPlaceholders;
        var dialog = new PrintSettingsWindow(diplomaSerializer);
        dialog.SetPrintSettings(context.Competition.PrintSettings, context.Images);

        if (dialog.ShowDialog() == true)
        {
            context.Competition.PrintSettings = dialog.GetPrintSetings(context.Images);
        }
    }
}
