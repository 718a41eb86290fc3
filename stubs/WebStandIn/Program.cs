// Start of the stand-in for the maker's web API (see Server.cs):
//   mono WebStandIn.exe [--url http://localhost:5080/] [--folder DIR]
//                       [--news FILE] [--release-notes FILE] [--update FILE] [--log FILE]
// --folder takes news.json, releasenotes.json, update.json and log.txt from DIR where they are;
// a file named on its own option wins. The results uploaded to the portal route are kept in DIR,
// or in the working directory without --folder. It runs until it is stopped.
namespace WebStandIn;

public static class Program
{
    public static void Main(string[] args)
    {
        var options = new Dictionary<string, string>();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            options[args[i].TrimStart('-')] = args[i + 1];
        }

        string FromFolder(string name, bool mustExist = true)
        {
            var path = options.TryGetValue("folder", out var folder) ? Path.Combine(folder, name) : null;
            return path != null && (!mustExist || File.Exists(path)) ? path : null;
        }

        var url = options.TryGetValue("url", out var u) ? u : "http://localhost:5080/";
        var server = new Server(url)
        {
            NewsFile = options.TryGetValue("news", out var news) ? news : FromFolder("news.json"),
            ReleaseNotesFile = options.TryGetValue("release-notes", out var notes) ? notes : FromFolder("releasenotes.json"),
            UpdateFile = options.TryGetValue("update", out var update) ? update : FromFolder("update.json"),
            LogFile = options.TryGetValue("log", out var log) ? log : FromFolder("log.txt", mustExist: false),
            ResultsFolder = options.TryGetValue("folder", out var folder) ? folder : Directory.GetCurrentDirectory(),
        };
        server.Start();
        Console.WriteLine($"Web stand-in listening on {url}");
        Thread.Sleep(Timeout.Infinite);
    }
}
