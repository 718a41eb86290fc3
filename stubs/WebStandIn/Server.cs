// Stand-in for the maker's web API (the server behind the DataModel.RalteVik Kiota client), which
// can't be had. It answers the routes the client calls, on the address it is given:
//   GET  api/License/IsLicenseUserValid, POST api/License/RegisterLicense  always refused;
//   POST api/Logging/LogInfo|LogWarning|LogError  entries appended to the log file, if one is given;
//   GET  api/News/GetNews?count=N        the newest N items of the news file (JSON array);
//   GET  api/ReleaseNotes/Get?version=V  the notes of the release-notes file (JSON array) for V;
//   GET  api/Update/GetUpdator           the update file (JSON object).
// A file that is not given is answered with 204 No Content.
// It also stands in for the federation results portal that RalteVik.RestApi.ExportResultsClient
// calls, each request with the "token" header (one without a token is answered "Unauthorized"):
//   POST portal.rest/tapi/intranet/competition-results/{id}  the multipart part "content" kept as
//        {id}.txt in the results folder; answered with the file's time as "date";
//   GET  portal.rest/tapi/intranet/competition-results/{id}  the time of that file, null before
//        the first upload.
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace WebStandIn;

public class Server
{
    private readonly HttpListener listener = new();

    public string NewsFile { get; set; }

    public string ReleaseNotesFile { get; set; }

    public string UpdateFile { get; set; }

    public string LogFile { get; set; }

    public string ResultsFolder { get; set; }

    /// <summary>
    /// Prefix as HttpListener takes it, e.g. "http://localhost:5080/".
    /// </summary>
    public Server(string prefix)
    {
        this.listener.Prefixes.Add(prefix.EndsWith("/") ? prefix : prefix + "/");
    }

    public void Start()
    {
        this.listener.Start();
        Task.Run(this.ListenAsync);
    }

    public void Stop() => this.listener.Close();

    private async Task ListenAsync()
    {
        while (this.listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await this.listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }

            try
            {
                this.Answer(context);
                context.Response.Close();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                context.Response.Abort();
            }
        }
    }

    private void Answer(HttpListenerContext context)
    {
        var request = context.Request;
        var route = request.Url.AbsolutePath.TrimEnd('/');
        Console.WriteLine($"{request.HttpMethod} {request.Url.PathAndQuery}");

        if (route.EndsWith("/api/License/IsLicenseUserValid", StringComparison.OrdinalIgnoreCase))
        {
            Write(context, new JsonObject { ["isValid"] = false, ["message"] = "Licence není platná." });
        }
        else if (route.EndsWith("/api/License/RegisterLicense", StringComparison.OrdinalIgnoreCase))
        {
            Write(context, new JsonObject { ["success"] = false, ["message"] = "Licenci nelze zaregistrovat." });
        }
        else if (route.IndexOf("/api/Logging/Log", StringComparison.OrdinalIgnoreCase) >= 0 && request.HttpMethod == "POST")
        {
            using var reader = new StreamReader(request.InputStream, Encoding.UTF8);
            var entry = $"{route.Substring(route.LastIndexOf('/') + 1)} {reader.ReadToEnd()}";
            if (this.LogFile != null)
            {
                File.AppendAllText(this.LogFile, entry + Environment.NewLine);
            }
            context.Response.StatusCode = 204;
        }
        else if (route.EndsWith("/api/News/GetNews", StringComparison.OrdinalIgnoreCase))
        {
            var count = int.TryParse(request.QueryString["count"], out var c) ? c : int.MaxValue;
            Write(context, Read(this.NewsFile)?.AsArray()
                .OrderByDescending(n => DateTimeOffset.TryParse((string)n["creationTime"], out var t) ? t : default)
                .Take(count));
        }
        else if (route.EndsWith("/api/ReleaseNotes/Get", StringComparison.OrdinalIgnoreCase))
        {
            var version = request.QueryString["version"];
            Write(context, Read(this.ReleaseNotesFile)?.AsArray()
                .Where(n => version == null || (string)n["version"] == version));
        }
        else if (route.EndsWith("/api/Update/GetUpdator", StringComparison.OrdinalIgnoreCase))
        {
            Write(context, Read(this.UpdateFile));
        }
        else if (route.IndexOf("/portal.rest/tapi/intranet/competition-results/", StringComparison.OrdinalIgnoreCase) >= 0)
        {
            if (string.IsNullOrEmpty(request.Headers["token"]))
            {
                context.Response.StatusCode = 401;
                Write(context, new JsonObject { ["msg"] = "Unauthorized" });
                return;
            }

            var path = Path.Combine(this.ResultsFolder, Path.GetFileName(route) + ".txt");
            if (request.HttpMethod == "POST")
            {
                File.WriteAllBytes(path, ReadPart(request, "content"));
            }
            Write(context, new JsonObject { ["date"] = File.Exists(path) ? File.GetLastWriteTime(path) : null });
        }
        else
        {
            context.Response.StatusCode = 404;
        }
    }

    /// <summary>
    /// The bytes of the named part of a multipart/form-data body.
    /// </summary>
    private static byte[] ReadPart(HttpListenerRequest request, string name)
    {
        var boundary = "--" + request.ContentType.Substring(request.ContentType.IndexOf("boundary=") + 9).Trim('"');
        using var body = new MemoryStream();
        request.InputStream.CopyTo(body);
        // Latin-1 maps each byte to one character, so the text keeps the part's bytes as they came.
        var latin1 = Encoding.GetEncoding(28591);
        foreach (var part in latin1.GetString(body.ToArray()).Split(new[] { boundary }, StringSplitOptions.None))
        {
            var headersEnd = part.IndexOf("\r\n\r\n");
            if (headersEnd > 0 && Regex.IsMatch(part.Substring(0, headersEnd), $"name=\"?{name}\"?(;|\r|$)"))
            {
                var content = part.Substring(headersEnd + 4);
                return latin1.GetBytes(content.EndsWith("\r\n") ? content.Substring(0, content.Length - 2) : content);
            }
        }

        return [];
    }

    private static JsonNode Read(string path) => path == null ? null : JsonNode.Parse(File.ReadAllText(path));

    private static void Write(HttpListenerContext context, JsonNode body) => Write(context, body?.ToJsonString());

    private static void Write(HttpListenerContext context, IEnumerable<JsonNode> items) =>
        Write(context, items == null ? null : new JsonArray(items.Select(i => i.DeepClone()).ToArray()).ToJsonString());

    private static void Write(HttpListenerContext context, string json)
    {
        if (json == null)
        {
            context.Response.StatusCode = 204;
            return;
        }
        var bytes = Encoding.UTF8.GetBytes(json);
        context.Response.ContentType = "application/json; charset=utf-8";
        context.Response.ContentLength64 = bytes.Length;
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
    }
}
