/*
 * Runs the program's web clients against a WebStandIn.Server on a local port, each test with its
 * own server, temp folder and RalteVikClient. The constructor writes JSON for news, release notes
 * and update data into the folder and gives the paths to the server, which also keeps uploaded
 * results there. Dispose stops the server and deletes the folder. Tests read data through the
 * Kiota client, upload results through ExportResultsClient, and drive LicenseManager's start-up
 * and registration against the same server.
 */
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Text;
using DataModel;
using DataModel.RalteVik;
using DataModel.Services;
using Microsoft.Kiota.Abstractions.Authentication;
using Microsoft.Kiota.Http.HttpClientLibrary;
using RalteVik.RestApi;
using SwimMeetManager.Core.Data;
using Xunit;

namespace SwimMeetManager.Tests;

/// <summary>
/// The Kiota client of the maker's web API, built as the program builds it, against the web
/// stand-in on a free localhost port, and the licence that rests on it; the results portal's
/// client against the same stand-in.
/// </summary>
public class WebApiTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test gets its own folder.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
    private readonly WebStandIn.Server server;
    private readonly RalteVikClient client;
    private readonly string url;

    public WebApiTests()
    {
        Directory.CreateDirectory(this.folder);
        // Binding to port 0 lets the OS pick a free port. The listener is stopped at once so the
        // server can take that port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var url = this.url = $"http://localhost:{((IPEndPoint)listener.LocalEndpoint).Port}";
        listener.Stop();

        // News items are listed out of time order and release notes span two versions, so the
        // tests can see the server's sorting and filtering.
        this.server = new WebStandIn.Server(url)
        {
            NewsFile = this.Write("news.json", """
                [{"id": 1, "creationTime": "2024-01-10T08:00:00+01:00", "title": "Starší", "text": "a"},
                 {"id": 3, "creationTime": "2024-03-10T08:00:00+01:00", "title": "Nejnovější", "text": "<p>c</p>"},
                 {"id": 2, "creationTime": "2024-02-10T08:00:00+01:00", "title": "Novější", "text": "b"}]
                """),
            ReleaseNotesFile = this.Write("releasenotes.json", """
                [{"id": 1, "type": "New", "text": "Export", "version": "2.1.0.0", "hotfix": 0},
                 {"id": 2, "type": "Bugfix", "text": "Tisk", "version": "2.1.0.0", "hotfix": 1},
                 {"id": 3, "type": "Change", "text": "Starší", "version": "2.0.0.0", "hotfix": 0}]
                """),
            UpdateFile = this.Write("update.json", """
                {"fileName": "setup.exe", "updateFileUrl": "http://localhost/setup.exe", "mimeType": "application/octet-stream",
                 "version": "2.1.0.0", "type": "Full", "creationTime": "2024-03-01T10:00:00+01:00"}
                """),
            ResultsFolder = this.folder,
        };
        // Started before the client is built and kept running until Dispose.
        this.server.Start();
        // As the program builds it (ServicesInstaller), with HttpClientHandler: Kiota's default WinHttpHandler does not run on Mono.
        this.client = new RalteVikClient(new HttpClientRequestAdapter(new AnonymousAuthenticationProvider(), httpClient: KiotaClientFactory.Create(new HttpClientHandler())) { BaseUrl = url });
    }

    public void Dispose()
    {
        this.server.Stop();
        // The recursive delete also removes the files uploaded during the test.
        Directory.Delete(this.folder, true);
    }

    /// <summary>
    /// Returns the full path, which goes straight into the server's file properties.
    /// </summary>
    private string Write(string name, string json)
    {
        var path = Path.Combine(this.folder, name);
        File.WriteAllText(path, json);
        return path;
    }

    [Fact]
    public async Task NewsAreTheNewestItemsOfTheNewsFile()
    {
        // Count = 2 asks for the two newest items. Of ids 1, 2 and 3, sorted by creation time,
        // that is 3 and then 2.
        var news = await this.client.Api.News.GetNews.GetAsync(c => c.QueryParameters.Count = 2);

        Assert.Equal(new[] { "Nejnovější", "Novější" }, news.Select(n => n.Title));
        Assert.Equal(3, news[0].Id);
        Assert.Equal("<p>c</p>", news[0].Text);
        // The +01:00 offset survives parsing, so 08:00 local time becomes 07:00 UTC.
        Assert.Equal(new DateTime(2024, 3, 10, 7, 0, 0, DateTimeKind.Utc), news[0].CreationTime.Value.UtcDateTime);
    }

    [Fact]
    public async Task ReleaseNotesAreThoseOfTheAskedVersion()
    {
        var notes = await this.client.Api.ReleaseNotes.GetPath.GetAsync(c => c.QueryParameters.Version = "2.1.0.0");

        Assert.Equal(new[] { "Export", "Tisk" }, notes.Select(n => n.Text));
        Assert.Equal("Bugfix", notes[1].Type);
        Assert.Equal(1, notes[1].Hotfix);
    }

    [Fact]
    public async Task UpdateAnswerIsParsed()
    {
        // The answer is the update file's data, parsed into the typed model.
        var data = await this.client.Api.Update.GetUpdator.GetAsync(c => c.QueryParameters.Version = "2.0.0.0");

        Assert.Equal("2.1.0.0", data.Version);
        Assert.Equal("http://localhost/setup.exe", data.UpdateFileUrl);
        Assert.Equal("setup.exe", data.FileName);
    }

    [Fact]
    public async Task ResultsUploadedToThePortalAreKeptAndTheirTimeAnswered()
    {
        // As ServicesInstaller builds it, from ExportResultsUrl and the portal's route.
        var portal = new ExportResultsClient($"{this.url}/portal.rest/tapi/intranet/competition-results/{{0}}");
        // The same code page is used to upload and to read the stored file back, so the Czech
        // letters round-trip.
        var encoding = Encoding.GetEncoding(1250);

        // Before any upload the portal has no time for this id.
        Assert.Null(await portal.GetLastUpdate("2024-17", "abc"));
        // An empty token is refused with the server's message, and nothing is stored.
        var refused = await Assert.ThrowsAsync<ExportResultsException>(() => portal.ExportResults("2024-17", "2024-17", "", encoding));
        Assert.Equal("Chybný token!", refused.Message);
        Assert.False(File.Exists(Path.Combine(this.folder, "2024-17.txt")));

        // With token abc the text is stored in the results folder as a .txt file named after the
        // competition id.
        await portal.ExportResults("2024-17\r\nVelká cena Brna\r\n", "2024-17", "abc", encoding);

        var uploaded = Path.Combine(this.folder, "2024-17.txt");
        Assert.Equal("2024-17\r\nVelká cena Brna\r\n", File.ReadAllText(uploaded, encoding));
        // The last-update answer is the stored file's write time, and an id with no upload still
        // gives null.
        Assert.Equal(File.GetLastWriteTime(uploaded), await portal.GetLastUpdate("2024-17", "abc"));
        Assert.Null(await portal.GetLastUpdate("2024-18", "abc"));
    }

    [Fact]
    public async Task WithoutStoredLicenceTheProgramIsTheDemoVersion()
    {
        // The fresh folder holds no licence file, so InitAsync has nothing to load.
        var manager = new LicenseManager(this.client, new AppDataPath { Path = this.folder });

        await manager.InitAsync();

        // Demo state: not valid, not licensed and expiring within 30 days, yet with a licence
        // object that has a name.
        Assert.False(manager.Valid);
        Assert.False(manager.IsLicensed);
        Assert.True(manager.DaysToExpiration <= 30);
        Assert.NotNull(manager.License.Name);
    }

    [Fact]
    public async Task RefusedRegistrationLeavesTheDemoVersion()
    {
        var manager = new LicenseManager(this.client, new AppDataPath { Path = this.folder });

        // Registration of this id and user fails, and RegisterLicenseAsync reports it as an
        // InvalidOperationException.
        var ex = await Assert.ThrowsAsync<InvalidOperationException>(() => manager.RegisterLicenseAsync("ABC-123", "Plavecký klub"));

        Assert.Equal("Licenci nelze zaregistrovat.", ex.Message);
        Assert.False(manager.Valid);
        Assert.Null(manager.LicenseId);
        // Nothing was written, so a later InitAsync still finds no licence.
        Assert.Empty(Directory.GetFiles(this.folder, "license*"));
        await manager.InitAsync();
        Assert.False(manager.Valid);
    }

    [Fact]
    public async Task StoredLicenceRefusedByTheServerLeavesTheDemoVersion()
    {
        // Valid from yesterday to a year ahead, so only the server's answer can make it invalid.
        var license = new RegistryLicense { Id = "ABC-123", UserName = "Plavecký klub", ValidFrom = DateTime.Today.AddDays(-1), ValidTo = DateTime.Today.AddYears(1) };
        using var stream = new MemoryStream();
        new DataContractJsonSerializer(typeof(RegistryLicense)).WriteObject(stream, license);
        // The key is LicenseManager's private static UserGuid, read by reflection, so that
        // InitAsync can decrypt the file.
        var secret = (string)typeof(LicenseManager).GetProperty("UserGuid", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        // license.dat holds the licence's DataContract JSON, encrypted as text.
        File.WriteAllText(Path.Combine(this.folder, "license.dat"), new EncryptionService().Encrypt(Encoding.UTF8.GetString(stream.ToArray()), secret));
        var manager = new LicenseManager(this.client, new AppDataPath { Path = this.folder });

        await manager.InitAsync();

        // Although the stored dates hold, the server's refusal keeps the demo state.
        Assert.False(manager.Valid);
        Assert.False(manager.IsLicensed);
    }
}
