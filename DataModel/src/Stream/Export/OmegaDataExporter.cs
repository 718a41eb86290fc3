/*
 * Writes one text file per heat into the Omega backup folder, with one line per entry in lane
 * order. Each line holds the lane, every split and the final time. ExportEvent and ExportHeat
 * catch any exception and report it through the dialog service instead of throwing, while
 * ExportHeatInternal lets exceptions propagate.
 */
using System.Text;
using SwimMeetManager.Core.Services;
using DataModel.Extensions;

namespace DataModel.Stream.Export;

public class OmegaDataExporter
{
    private readonly Settings settings;
    private readonly IDialogService dialogService;
    private readonly DataContext context;

    public OmegaDataExporter(Settings settings, IDialogService dialogService, DataContext context)
    {
        this.settings = settings;
        this.dialogService = dialogService;
        this.context = context;
    }

    public void ExportEvent(Event evt)
    {
        try
        {
            // An exception in one heat ends the loop, so the event's later heats are not written.
            foreach (var heat in evt.GetHeats())
            {
                ExportHeatInternal(heat);
            }
        }
        catch (Exception ex)
        {
            dialogService.ShowError(ex, $"Při ukládání disciplíny {evt.Name} se vyskytla neočekávaná chyba");
        }
    }

    public void ExportHeat(Heat heat)
    {
        try
        {
            ExportHeatInternal(heat);
        }
        catch (Exception ex)
        {
            dialogService.ShowError(ex, $"Při ukládání rozplavby {heat.HeatNumberText} ({heat.Event.Name}) se vyskytla neočekávaná chyba");
        }
    }

    public void ExportHeatInternal(Heat heat)
    {
        var results = heat.GetEntries();
        // Sorting by lane makes the file lines follow lane order.
        results.Sort((x1, x2) => x1.LineNumber.CompareTo(x2.LineNumber));

        var fileName = settings.GetOmegaFileName(heat);
        var filePath = Path.Combine(settings.App.OmegaBackupFolderPath, fileName);
        SaveHeatResults(results, filePath);
    }

    private void SaveHeatResults(List<EntryBase> results, string filePath)
    {
        var sb = new StringBuilder();

        foreach (var res in results)
        {
            var line = GetResultLine(res);
            sb.AppendLine(line);
        }

        // FileMode.Create replaces an existing file with the same name.
        using (var fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
        {
            using (var sw = new StreamWriter(fs, context.DefaultEncoding))
            {
                var txt = sb.ToString();
                sw.Write(txt);
            }
        }
    }

    private string GetResultLine(EntryBase result)
    {
        var parts = new List<string>();
        // Lane 3 with two splits yields "3." followed by both split times and the final time,
        // separated by spaces, each time formatted by passing '.' to its ToString.
        parts.Add($"{result.LineNumber}.");

        foreach (var split in result.SplitTimes)
        {
            var time = split.Time.ToString('.');
            parts.Add(time);
        }

        parts.Add(result.FinalTime.ToString('.'));

        return string.Join(" ", parts);
    }
}
