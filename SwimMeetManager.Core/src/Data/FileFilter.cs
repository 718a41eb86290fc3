/*
 * Pairs a display name with a file pattern for file dialogs; ToString joins them with a pipe, so
 * the one-argument form given "*.xml" yields "(*.xml)|*.xml".
 */
namespace SwimMeetManager.Core.Data {
    public class FileFilter {
        public FileFilter(string pattern) : this($"({pattern})", pattern) {}

        public FileFilter(string name, string pattern) {
            this.Name    = name;
            this.Pattern = pattern;
        }

        public string Name { get; }

        public string Pattern { get; }

        public override string ToString() => this.Name + "|" + this.Pattern;
    }
}
