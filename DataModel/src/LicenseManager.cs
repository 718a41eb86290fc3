using System;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using DataModel.RalteVik;
using DataModel.Services;
using SwimMeetManager.Core.Data;

namespace DataModel;

/// <summary>
/// The program's licence. A registered licence is kept encrypted in the app-data folder and holds
/// only once the licence server confirms it at start; without one the program is the demo version.
/// </summary>
public class LicenseManager
{
    private const string LicenseFileName = "license.dat";

    private readonly RalteVikClient client;
    private readonly EncryptionService encryptionService = new();
    private readonly string filePath;
    private RegistryLicense registryLicense;

    public LicenseManager(RalteVikClient client, AppDataPath appDataPath)
    {
        this.client = client;
        this.filePath = Path.Combine(appDataPath.Path, LicenseFileName);
    }

    /// <summary>
    /// The demo version's licence until a licence holds; it is never valid.
    /// </summary>
    public License License { get; private set; } = new() { Name = "Demo verze" };

    public bool IsLicensed => this.registryLicense != null;

    public bool Valid => this.IsLicensed && this.License.IsValid;

    public string LicenseName => this.License.Name;

    public string LicenseId => this.registryLicense?.Id;

    /// <summary>
    /// Zero for the demo version, negative once the licence has run out.
    /// </summary>
    public int DaysToExpiration => this.IsLicensed ? (this.License.ValidTo.Date - DateTime.Today).Days : 0;

    /// <summary>
    /// Identifies this user on this computer to the licence server, the same on every start.
    /// </summary>
    private static string UserGuid
    {
        get
        {
            using var md5 = MD5.Create();
            return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "\\" + Environment.UserName))).ToString();
        }
    }

    /// <summary>
    /// Reads the stored licence and asks the server whether it holds. A licence that is missing,
    /// unreadable, refused or not confirmed because the server can't be reached leaves the demo
    /// version.
    /// </summary>
    public async Task InitAsync()
    {
        try
        {
            if (!File.Exists(this.filePath))
            {
                return;
            }

            var json = this.encryptionService.Decrypt(File.ReadAllText(this.filePath), UserGuid);
            using var stream = new MemoryStream(Encoding.UTF8.GetBytes(json));
            var stored = (RegistryLicense)new DataContractJsonSerializer(typeof(RegistryLicense)).ReadObject(stream);

            var result = await this.client.Api.License.IsLicenseUserValid.GetAsync(c =>
            {
                c.QueryParameters.LicenseId = stored.Id;
                c.QueryParameters.UserGuid = UserGuid;
            });

            if (result?.IsValid == true)
            {
                this.SetLicense(stored);
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Registers the licence for this user with the server and stores it. Throws with the server's
    /// message when the server refuses it.
    /// </summary>
    public async Task RegisterLicenseAsync(string licenseId, string userName)
    {
        var result = await this.client.Api.License.RegisterLicense.PostAsync(c =>
        {
            c.QueryParameters.LicenseId = licenseId;
            c.QueryParameters.UserGuid = UserGuid;
        });

        if (result?.Success != true)
        {
            throw new InvalidOperationException(result?.Message ?? "Licenci se nepodařilo zaregistrovat.");
        }

        var license = new RegistryLicense
        {
            Id = licenseId,
            UserName = userName,
            ValidFrom = result.ValidFrom?.LocalDateTime ?? default,
            ValidTo = result.ValidTo?.LocalDateTime ?? default
        };

        using (var stream = new MemoryStream())
        {
            new DataContractJsonSerializer(typeof(RegistryLicense)).WriteObject(stream, license);
            Directory.CreateDirectory(Path.GetDirectoryName(this.filePath));
            File.WriteAllText(this.filePath, this.encryptionService.Encrypt(Encoding.UTF8.GetString(stream.ToArray()), UserGuid));
        }

        this.SetLicense(license);
    }

    private void SetLicense(RegistryLicense license)
    {
        this.registryLicense = license;
        this.License = new License(license.UserName, string.Empty, string.Empty, license.ValidFrom, license.ValidTo);
    }
}
