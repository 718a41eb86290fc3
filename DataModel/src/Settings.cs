/*
 * Loads all settings when constructed and writes them back on Save. Load reads the application
 * settings first, because the masters points path comes from them. It then refills distances and
 * strokes with the built-in items first and the stored ones after, and rebuilds clubs,
 * disqualifications and records from their stored item types. Save maps each list back to its item
 * type and leaves out the built-in distances and strokes, which Load adds again every time.
 * FinaPoints is only chosen in RefreshCache, so it stays an empty table until that is called.
 */
using System.Configuration;
using System.IO;
using DataModel.Collections;
using DataModel.Configuration;
using DataModel.Data;
using DataModel.Services;

namespace DataModel;

/// <summary>
/// The program's settings: the application settings, distances, strokes, clubs, disqualifications
/// and records stored as JSON through ConfigurationService, the built-in distances and strokes in
/// front of the stored ones, and the chosen FINA and masters points tables. The web addresses come
/// from the program's configuration file (appSettings WebUrl, ReleaseNotesUrl, Web and
/// ContactEmail).
/// </summary>
public class Settings
{
    /// <summary>
    /// Reads and writes every stored list and the application settings; Load and Save use it for
    /// all of them.
    /// </summary>
    private readonly ConfigurationService configurationService;
    /// <summary>
    /// Resolves the masters points path from the application settings against the program folder.
    /// </summary>
    private readonly ApplicationDirectory applicationDirectory;

    public Settings(ConfigurationService configurationService, ApplicationDirectory applicationDirectory)
    {
        this.configurationService = configurationService;
        this.applicationDirectory = applicationDirectory;
        // The lists are filled before the object is handed out. FinaPoints is not loaded here.
        this.Load();
    }

    /// <summary>
    /// Read from appSettings on every call; a missing key gives null.
    /// </summary>
    public static string WebUrl => ConfigurationManager.AppSettings["WebUrl"];

    public static string ReleaseNotesUrl => ConfigurationManager.AppSettings["ReleaseNotesUrl"];

    /// <summary>
    /// No licence key is held.
    /// </summary>
    public static string SyncfusionLicenseKey => string.Empty;

    /// <summary>
    /// Replaced with a new object on each Load, so copies taken earlier keep the old values.
    /// </summary>
    public AppSettings App { get; private set; }

    /// <summary>
    /// The same instance is kept for the object's lifetime; Load clears and refills it, so anything
    /// holding it sees the new contents.
    /// </summary>
    public DistanceCollection Distances { get; } = new DistanceCollection();

    public StrokesCollection Strokes { get; } = new StrokesCollection();

    public List<ClubCounter> Clubs { get; } = [];

    public List<Records> Records { get; } = [];

    /// <summary>
    /// The disqualification rules and reasons offered when an entry is disqualified.
    /// </summary>
    public List<Disqualification> Disqualifications { get; } = [];

    /// <summary>
    /// Never null; an empty table when none is found.
    /// </summary>
    public FinaPoints FinaPoints { get; set; } = new FinaPoints();

    /// <summary>
    /// Replaced on each Load; empty when the file at the configured path does not exist.
    /// </summary>
    public MastersPointsList MastersPoints { get; private set; } = [];

    public string ApplicationName => "Swim Meet Manager";

    /// <summary>
    /// Not set in this class; GetFormTitle and the XML export read it.
    /// </summary>
    public string AssemblyVersion { get; set; }

    public string Web => ConfigurationManager.AppSettings["Web"];

    public string ContactEmail => ConfigurationManager.AppSettings["ContactEmail"];

    public bool AllowNotifications { get; set; } = true;

    /// <summary>
    /// Reloads everything from the configuration, as after a migration, and takes the FINA points
    /// table named in the application settings, else the first one found.
    /// </summary>
    public void RefreshCache(FinaPointsService finaPointsService)
    {
        // Load runs first so that FinaPointsName below comes from the freshly read application
        // settings.
        this.Load();
        var tables = finaPointsService.LoadFinaPoints();
        // For example, with tables A and B: the name B gives B, an unknown name gives A, and no
        // tables give a new empty table.
        this.FinaPoints = tables.FirstOrDefault(t => t.Name == this.App.FinaPointsName) ?? tables.FirstOrDefault() ?? new FinaPoints();
    }

    /// <summary>
    /// Built-in distances and strokes are not stored.
    /// </summary>
    public void Save()
    {
        this.configurationService.SaveAppSettings(this.App);

        var distances = new DistancesList();
        // Built-ins are skipped because Load always adds them in front of the stored items;
        // writing them would duplicate them on the next load.
        distances.AddRange(this.Distances.Where(d => !d.IsSystemObject).Select(d => new DistanceItem
        {
            Name = d.Name,
            Length = d.Length,
            SplitLength = d.SplitLength,
            SectionCount = d.SectionCount,
            UseDefaultSplitLength = d.UseDefaultSplitLength,
            DistanceType = d.CompetitionType
        }));
        this.configurationService.SaveDistances(distances);

        var strokes = new StrokesList();
        strokes.AddRange(this.Strokes.Where(s => !s.IsSystemObject).Select(s => new StrokeItem
        {
            Name = s.Name,
            ShortName = s.ShortName,
            CstvShortName = s.CstvShortName,
            StrokeType = s.CompetitionType
        }));
        this.configurationService.SaveStrokes(strokes);

        var clubs = new ClubsList();
        // Web is stored under WebUrl; Load maps it back the same way.
        clubs.AddRange(this.Clubs.Select(c => new ClubItem
        {
            WebId = c.WebId,
            ShortName = c.ShortName,
            Name = c.Name,
            Person = c.Person,
            Address = c.Address,
            Phone = c.Phone,
            Email = c.Email,
            WebUrl = c.Web,
            Country = c.Country,
            Region = c.Region
        }));
        this.configurationService.SaveClubs(clubs);

        var disqualifications = new DisqualificationList();
        disqualifications.AddRange(this.Disqualifications.Select(d => new DisqualificationItem { Id = d.Id, Rule = d.Rule, Reason = d.Reason }));
        this.configurationService.SaveDisqualifications(disqualifications);

        var records = new RecordsList();
        // Record times are stored as text through ToRecordItem and read back through ToRecord.
        records.AddRange(this.Records.Select(r => new RecordsTableItem
        {
            Id = r.Id,
            Name = r.Name,
            ShortName = r.ShortName,
            PoolLength = r.PoolLength,
            Print = r.Print,
            MenRecords = r.MenRecords.Select(ToRecordItem).ToList(),
            WomenRecords = r.WomenRecords.Select(ToRecordItem).ToList(),
            MixRecords = r.MixRecords.Select(ToRecordItem).ToList(),
            AgeFrom = r.AgeFrom,
            AgeTo = r.AgeTo,
            CheckRecordBroken = r.CheckRecordBroken
        }));
        this.configurationService.SaveRecords(records);
    }

    /// <summary>
    /// Title of the main window: the program and version, then the competition and its file.
    /// </summary>
    public string GetFormTitle(Settings settings, string competitionTitle = null, string competitionPath = null)
    {
        // Uses the settings passed in, not this instance. Trim drops the trailing space when the
        // version is null or empty. For example, no version, title "Cup" and path "cup.xml" give
        // "Swim Meet Manager - Cup (cup.xml)".
        var title = $"{settings.ApplicationName} {settings.AssemblyVersion}".Trim();
        if (!string.IsNullOrEmpty(competitionTitle))
        {
            title += $" - {competitionTitle}";
        }

        if (!string.IsNullOrEmpty(competitionPath))
        {
            title += $" ({competitionPath})";
        }

        return title;
    }

    private void Load()
    {
        // Must come first: the masters points path at the end of Load is read from these settings.
        this.App = this.configurationService.GetAppSettings();

        // Clearing before refilling keeps repeated loads from piling up items.
        this.Distances.Clear();
        // Built-ins go first, so they always precede the user's stored distances in the list.
        this.Distances.AddRange(GetSystemDistances());
        this.Distances.AddRange(this.configurationService.GetDistances()
            .Select(d => new Distance(d.Name, d.Length, d.SplitLength, d.UseDefaultSplitLength, d.DistanceType, d.SectionCount))
            .ToList());

        this.Strokes.Clear();
        this.Strokes.AddRange(GetSystemStrokes());
        this.Strokes.AddRange(this.configurationService.GetStrokes()
            .Select(s => new Stroke(s.Name, s.ShortName, s.CstvShortName, s.StrokeType))
            .ToList());

        this.Clubs.Clear();
        this.Clubs.AddRange(this.configurationService.GetClubs().Select(c => new ClubCounter
        {
            ShortName = c.ShortName,
            Name = c.Name,
            Address = c.Address,
            Phone = c.Phone,
            Email = c.Email,
            Web = c.WebUrl,
            WebId = c.WebId,
            Person = c.Person,
            Country = c.Country,
            Region = c.Region
        }));

        this.Disqualifications.Clear();
        // Id is assigned after construction so the stored identity is kept.
        this.Disqualifications.AddRange(this.configurationService.GetDisqualifications().Select(d => new Disqualification(d.Rule, d.Reason) { Id = d.Id }));

        this.Records.Clear();
        this.Records.AddRange(this.configurationService.GetRecords().Select(r => new Records
        {
            Id = r.Id,
            Name = r.Name,
            ShortName = r.ShortName,
            PoolLength = r.PoolLength,
            Print = r.Print,
            MenRecords = r.MenRecords.Select(ToRecord).ToList(),
            WomenRecords = r.WomenRecords.Select(ToRecord).ToList(),
            MixRecords = r.MixRecords.Select(ToRecord).ToList(),
            AgeFrom = r.AgeFrom,
            AgeTo = r.AgeTo,
            CheckRecordBroken = r.CheckRecordBroken
        }));

        // A relative path is taken from the program folder.
        var mastersPointsPath = this.applicationDirectory.GetFilePath(this.App.MastersPointsPath);
        // A missing file gives an empty list instead of an error.
        this.MastersPoints = File.Exists(mastersPointsPath) ? MastersPointsList.Deserialize(mastersPointsPath) : [];
    }

    private static List<Distance> GetSystemDistances()
    {
        // For the relays, the length is the total of all legs; for example, 4x100 has length 400.
        var distances = new List<Distance>
        {
            new Distance("25", 25, 25, true),
            new Distance("50", 50, 50, true),
            new Distance("100", 100, 50, true),
            new Distance("200", 200, 50, true),
            new Distance("400", 400, 50, true),
            new Distance("800", 800, 50, true),
            new Distance("1500", 1500, 50, true),
            new Distance("4x50", 200, 50, true, 4),
            new Distance("4x100", 400, 50, true, 4),
            new Distance("4x200", 800, 50, true, 4),
        };
        // The flag lets Save skip these items.
        distances.ForEach(d => d.IsSystemObject = true);
        return distances;
    }

    private static List<Stroke> GetSystemStrokes()
    {
        // The first name here must stay equal to StylesConst.DefaultStroke.
        var strokes = new List<Stroke>
        {
            new Stroke("Volný způsob", "VZ", "K"),
            new Stroke("Znak", "Z", "Z"),
            new Stroke("Prsa", "P", "P"),
            new Stroke("Motýlek", "M", "M"),
            new Stroke("Polohový závod", "PZ", "O"),
        };
        strokes.ForEach(s => s.IsSystemObject = true);
        return strokes;
    }

    /// <summary>
    /// The stored text is turned back into a TimePeriod here; ToRecordItem writes it with ToString.
    /// </summary>
    private static Record ToRecord(RecordItem item) => new Record
    {
        Id = item.Id,
        Distance = item.Distance,
        Stroke = item.Stroke,
        FirstName = item.FirstName,
        LastName = item.LastName,
        BirthYear = item.BirthYear,
        Club = item.Club,
        Time = new TimePeriod(item.Time),
        Year = item.Year,
        Place = item.Place
    };

    private static RecordItem ToRecordItem(Record record) => new RecordItem
    {
        Id = record.Id,
        Distance = record.Distance,
        Stroke = record.Stroke,
        FirstName = record.FirstName,
        LastName = record.LastName,
        BirthYear = record.BirthYear,
        Club = record.Club,
        Time = record.Time.ToString(),
        Year = record.Year,
        Place = record.Place
    };
}
