namespace SwimMeetManager.Core.Data {
    /// <summary>
    /// The folder of the program's own data (configuration, backups, logs), registered once by the
    /// program so that services receive it from the container.
    /// </summary>
    public class AppDataPath {
        public string Path { get; set; }
    }
}
