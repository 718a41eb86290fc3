/*
 * Minimal contract exposing only the stage of an export progress report.
 */
namespace SwimMeetManager.Core.Models.Export {
    public interface IExportProgress {
        ExportProgressType ProgressType { get; }
    }
}
