/*
 * Export stages numbered from 1, so 0 is no named value; later members number implicitly, so
 * inserting one shifts every value after it.
 */
namespace SwimMeetManager.Core.Models.Export {
    public enum ExportProgressType {
        ExportStarted = 1,
        ExportFinished,
        TableExportStarted,
        TableExportFinished,
        RowsExportStarted,
        RowsExportFinished,
        RowFinished,
        RowStarted,
        MaximumPrimaryValue,
        Finished,
        StartTable,
        StartTableValues,
        StartRow,
    }
}
