using DataModel;
using DataModel.Stream.Export;

namespace SwimMeetManager.Services;

/// <summary>
/// The start lists handed to the timing system from the seeding tab, an event's heats or a single
/// heat, each heat in its file of the Omega backup folder.
/// </summary>
public class OmegaEvents
{
    private readonly OmegaDataExporter exporter;

    public OmegaEvents(OmegaDataExporter exporter)
    {
        this.exporter = exporter;
    }

    public void ExportEvent(Event evt) => this.exporter.ExportEvent(evt);

    public void ExportHeat(Heat heat) => this.exporter.ExportHeat(heat);
}
