/*
 * Immutable progress report for an export: a stage from ExportProgressType, an integer whose
 * meaning depends on that stage, and an optional name that defaults to null.
 */
namespace SwimMeetManager.Core.Models.Export {
    public class ExportProgress : IExportProgress {
        #region Constructors

        public ExportProgress(ExportProgressType progressType, int value, string name = null) {
            this.ProgressType = progressType;
            this.Value = value;
            this.Name = name;
        }

        #endregion

        #region Properties

        public ExportProgressType ProgressType { get; }

        public int Value { get; }

        public string Name { get; }

        #endregion
    }
}
