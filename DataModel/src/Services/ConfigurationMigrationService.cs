/*
 * Moves settings out of a legacy XML config file, looked up by a relative name in the working
 * directory, into the store behind ConfigurationService. MigrateConfiguration first reads the app
 * settings and the distance, stroke, disqualification, club and record lists. It then saves each
 * through ConfigurationService and finally removes the three legacy sections from the file. Every
 * reader loads the file again, and an empty document stands in when the file is absent, so the
 * readers return defaults or empty lists. The attribute helpers turn missing or unparsable values
 * into default values instead of throwing.
 */
using System.Drawing;
using System.Globalization;
using System.Xml.Linq;
using DataModel.Configuration;
using System.Xml.XPath;
using AppSettings = DataModel.Configuration.AppSettings;
using DistanceType = DataModel.DistanceType;
using OnlineResultsSettings = DataModel.Configuration.OnlineResultsSettings;
using StrokeType = DataModel.StrokeType;

namespace DataModel.Services;

public class ConfigurationMigrationService
{
    /// <summary>
    /// A relative name, so it resolves against the current working directory.
    /// </summary>
    private const string OldConfigurationFileName = "SweetManager.exe.config";

    public ConfigurationMigrationService(ConfigurationService configurationService)
    {
        ConfigurationService = configurationService ?? throw new ArgumentNullException(nameof(configurationService));
    }

    public ConfigurationService ConfigurationService { get; }

    public void MigrateConfiguration()
    {
        // All reads finish before any section is deleted. Deleting first would leave nothing to
        // migrate.
        var newAppSettings = GetAppSettings();
        var distances = GetDistances();
        var strokes = GetStrokes();
        var disqualifications = GetDisqualifications();
        var clubs = GetClubs();
        var records = GetRecords();

        ConfigurationService.SaveAppSettings(newAppSettings);
        ConfigurationService.SaveDistances(distances);
        ConfigurationService.SaveStrokes(strokes);
        ConfigurationService.SaveDisqualifications(disqualifications);
        ConfigurationService.SaveClubs(clubs);
        ConfigurationService.SaveRecords(records);

        // Each deletion loads, edits and saves the file on its own.
        DeleteAppSettingsSection();
        DeleteApplicationSettingsSection();
        DeleteConfigsSection();
    }

    public AppSettings GetAppSettings()
    {
        var configuration = GetConfigurationXml();
        // Legacy app settings are add elements that carry key and value attributes, and GetElement
        // finds one by its key.
        var appSettingsElement = configuration.XPathSelectElement($"/configuration/appSettings");

        XElement? GetElement(string key) =>
            appSettingsElement?.XPathSelectElement($"add[@key='{key}']");

        // Covers a missing file, which has no root so the query yields null, a missing section,
        // and a section with no content. All three give the default settings.
        if (appSettingsElement?.IsEmpty ?? true)
        {
            // If appSettings is empty, return a new instance with default values
            return new AppSettings()
            {
                LastNewsDate = new DateTime(1970, 1, 1),
                ShowWebNews = true,
                OnlineResultsSettings = new OnlineResultsSettings()
            };
        }

        // Missing keys give null strings, 0, false, the enum's zero value, or today's date for
        // TimeStamp.
        var newAppSettings = new AppSettings
        {
            // Map the values from the legacy settings
            BackupCount = GetAttributeAsInt(GetElement("BackupCount"), "value"),
            BackupInterval = GetAttributeAsInt(GetElement("BackupInterval"), "value"),
            FinaPointsName = GetAttributeValue(GetElement("FinaPointsName"), "value"),
            LastCompetitionPath = GetAttributeValue(GetElement("LastCompatitionPath"), "value"),
            LightMode = GetAttributeAsBool(GetElement("LightMode"), "value"),
            Localization = GetAttributeValue(GetElement("Localization"), "value"),
            MastersPoints = GetAttributeAsInt(GetElement("MastersPoints"), "value"),
            MastersPointsPath = GetAttributeValue(GetElement("MastersPointsPath"), "value"),
            DisqualificationsFilePath = GetAttributeValue(GetElement("DisqualificationsFilePath"), "value"),
            MoveCursorToNextHeat = GetAttributeAsBool(GetElement("MoveCursorToNextHeat"), "value"),
            OmegaFileNamePattern = GetAttributeValue(GetElement("OmegaFileNamePattern"), "value"),
            OmegaFolderPath = GetAttributeValue(GetElement("OmegaFolderPath"), "value"),
            ResultClass1Limit = GetAttributeAsInt(GetElement("ResultClass1Limit"), "value"),
            ResultClass1Name = GetAttributeValue(GetElement("ResultClass1Name"), "value"),
            ResultClass2Limit = GetAttributeAsInt(GetElement("ResultClass2Limit"), "value"),
            ResultClass2Name = GetAttributeValue(GetElement("ResultClass2Name"), "value"),
            ResultClass3Limit = GetAttributeAsInt(GetElement("ResultClass3Limit"), "value"),
            ResultClass3Name = GetAttributeValue(GetElement("ResultClass3Name"), "value"),
            SelectAllCategories = GetAttributeAsBool(GetElement("SelectAllCategories"), "value"),
            TimeStamp = GetAttributeAsDateTime(GetElement("TimeStamp"), "value"),
            UpdateOption =
                GetAttributeAsEnum<UpdateOption>(GetElement("UpdateOption"), "value"),

            // Set the new default values
            LastNewsDate = new DateTime(1970, 1, 1),
            ShowWebNews = true,
            OnlineResultsSettings = new OnlineResultsSettings()
        };

        return newAppSettings;
    }

    public DistancesList GetDistances()
    {
        var xpath = "/configuration/ApplicationSettings/Distances/add";

        // Each add element becomes one item, in document order.
        var distanceItems = ParseItems(xpath, item => new DistanceItem
        {
            Name = GetAttributeValue(item, "Name"),
            Length = GetAttributeAsInt(item, "Length"),
            SectionCount = GetAttributeAsInt(item, "SectionCount"),
            UseDefaultSplitLength = GetAttributeAsBool(item, "UseDefaultSplitLength"),
            DistanceType = GetAttributeAsEnum<DistanceType>(item, "DistanceType"),
            SplitLength = GetAttributeAsInt(item, "SplitLength")
        });

        var distances = new DistancesList();
        distances.AddRange(distanceItems);
        return distances;
    }

    public StrokesList GetStrokes()
    {
        string xpath = "/configuration/ApplicationSettings/Strokes/add";

        var strokeItems = ParseItems(xpath, item => new StrokeItem
        {
            Name = GetAttributeValue(item, "Name"),
            ShortName = GetAttributeValue(item, "ShortName"),
            CstvShortName = GetAttributeValue(item, "CstvShortName"),
            StrokeType = GetAttributeAsEnum<StrokeType>(item, "StrokeType")
        });

        var strokes = new StrokesList();
        strokes.AddRange(strokeItems);
        return strokes;
    }

    public DisqualificationList GetDisqualifications()
    {
        string xpath = "/configuration/ApplicationSettings/Disqualifications/add";

        var disqualificationItems = ParseItems(xpath, item => new DisqualificationItem
        {
            Id = GetAttributeAsLong(item, "Id"),
            Rule = GetAttributeValue(item, "Rule"),
            Reason = GetAttributeValue(item, "Reason")
        });
        var disqualificationList = new DisqualificationList();
        disqualificationList.AddRange(disqualificationItems);
        return disqualificationList;
    }

    public ClubsList GetClubs()
    {
        string xpath = "/configuration/ApplicationSettings/Clubs/add";

        var clubItems = ParseItems(xpath, item => new ClubItem
        {
            Address = GetAttributeValue(item, "Address"),
            Country = GetAttributeValue(item, "Country"),
            Email = GetAttributeValue(item, "Email"),
            Name = GetAttributeValue(item, "Name"),
            Person = GetAttributeValue(item, "Person"),
            Phone = GetAttributeValue(item, "Phone"),
            Region = GetAttributeValue(item, "Region"),
            ShortName = GetAttributeValue(item, "ShortName"),
            WebId = GetAttributeAsInt(item, "WebId"),
            WebUrl = GetAttributeValue(item, "WebUrl")
        });

        var clubsList = new ClubsList();
        clubsList.AddRange(clubItems);
        return clubsList;
    }

    public RecordsList GetRecords()
    {
        string xpath = "/configuration/ApplicationSettings/Records/add";

        // Record tables also carry nested men, women and mix record lists, which
        // MapRecordsTableItem reads.
        var recordsList = ParseItems(xpath, MapRecordsTableItem);

        var recordsListContainer = new RecordsList();
        recordsListContainer.AddRange(recordsList);
        return recordsListContainer;
    }

    public void DeleteAppSettingsSection() => RemoveConfigurationSection("/configuration/appSettings");
    public void DeleteApplicationSettingsSection() => RemoveConfigurationSection("/configuration/ApplicationSettings");
    public void DeleteConfigsSection() => RemoveConfigurationSection("/configuration/configSections");

    #region ParseItemFunctions

    /// <summary>
    /// Reloads the file on every call and returns an empty list when nothing matches.
    /// </summary>
    private List<T> ParseItems<T>(string xpath, Func<XElement, T> mapFunc)
    {
        var configuration = GetConfigurationXml();
        var items = new List<T>();

        foreach (var item in configuration.XPathSelectElements(xpath))
        {
            var mappedItem = mapFunc(item);
            items.Add(mappedItem);
        }

        return items;
    }

    /// <summary>
    /// Any exception, such as a load or save failure, is swallowed, so migration goes on with the
    /// remaining sections.
    /// </summary>
    private void RemoveConfigurationSection(string xpath)
    {
        try
        {
            var appSettingsXml = GetConfigurationXml();
            var element = appSettingsXml?.XPathSelectElement(xpath);
            element?.Remove();
            // An absent file loads as a document with no root, so no new file is written in that
            // case.
            if (appSettingsXml?.Root != null)
            {
                appSettingsXml.Save(OldConfigurationFileName);
            }
        }
        catch (Exception)
        {
            // OK, no configuration file found
        }
    }

    #endregion

    #region Attributes Mapping Functions

    private XDocument GetConfigurationXml()
    {
        // An empty XDocument has a null Root, so every XPath query against it finds nothing.
        return File.Exists(OldConfigurationFileName) ? XDocument.Load(OldConfigurationFileName) : new XDocument();
    }

    private string? GetAttributeValue(XElement? element, string attributeName)
    {
        var attribute = element?.Attribute(attributeName);
        return attribute?.Value;
    }

    private bool GetAttributeAsBool(XElement? element, string attributeName)
    {
        // Missing or unparsable text yields false. bool.TryParse accepts True or False in any
        // letter case.
        bool.TryParse(GetAttributeValue(element, attributeName), out var boolValue);
        return boolValue;
    }

    private long GetAttributeAsLong(XElement? element, string attributeName)
    {
        long.TryParse(GetAttributeValue(element, attributeName), out var longValue);
        return longValue;
    }

    private int GetAttributeAsInt(XElement? element, string attributeName)
    {
        // Missing or unparsable text, including values outside the int range, yields 0.
        int.TryParse(GetAttributeValue(element, attributeName), out var intValue);
        return intValue;
    }

    private DateTime GetAttributeAsDateTime(XElement? element, string attributeName)
    {
        var success = DateTime.TryParse(GetAttributeValue(element, attributeName), out var timestamp);
        // A failed parse gives today's date instead of DateTime.MinValue.
        return !success ? DateTime.Today : timestamp;
    }

    private decimal GetAttributeAsDecimal(XElement? element, string attributeName)
    {
        // Only digits and a decimal point are allowed, in invariant culture. For example, "12.34"
        // gives 12.34, while "-1.5" or "1,000" fails and gives 0.
        decimal.TryParse(GetAttributeValue(element, attributeName),
            NumberStyles.AllowDecimalPoint,
            CultureInfo.InvariantCulture,
            out var decimalValue);

        return decimalValue;
    }

    private TEnum GetAttributeAsEnum<TEnum>(XElement? element, string attributeName) where TEnum : struct, IConvertible
    {
        // The struct and IConvertible constraint also admits types such as int, so the enum check
        // has to happen at runtime.
        if (!typeof(TEnum).IsEnum)
        {
            throw new ArgumentException("T must be an enumerated type");
        }

        // Accepts member names and numeric strings. A failed parse leaves the enum's zero value.
        Enum.TryParse<TEnum>(GetAttributeValue(element, attributeName), out var parsedEnumValue);
        return parsedEnumValue;
    }

    #endregion

    #region Record Mapping Functions

    private RecordsTableItem MapRecordsTableItem(XElement item)
    {
        var record = new RecordsTableItem
        {
            Id = GetAttributeAsLong(item, "Id"),
            Name = GetAttributeValue(item, "Name"),
            PoolLength = GetAttributeAsInt(item, "PoolLength"),
            Print = GetAttributeAsBool(item, "Print"),
            ShortName = GetAttributeValue(item, "ShortName")
        };

        // These paths are relative to the record table element, so each table reads only its own
        // child lists.
        var menRecords = item.XPathSelectElements("MenRecords/add");
        var womenRecords = item.XPathSelectElements("WomenRecords/add");
        var mixRecords = item.XPathSelectElements("MixRecords/add");

        record.MenRecords = new List<RecordItem>(MapRecords(menRecords));
        record.WomenRecords = new List<RecordItem>(MapRecords(womenRecords));
        record.MixRecords = new List<RecordItem>(MapRecords(mixRecords));

        return record;
    }

    private List<RecordItem> MapRecords(IEnumerable<XElement> recordItems)
    {
        var items = new List<RecordItem>();
        foreach (var item in recordItems)
        {
            items.Add(MapRecord(item));
        }

        return items;
    }

    private RecordItem MapRecord(XElement item)
    {
        // A missing or unparsable time becomes 0 before TimePeriod converts it. The record stores
        // TimePeriod's string form, not the decimal.
        var time = GetAttributeAsDecimal(item, "Time");
        var timePeriod = new TimePeriod(time);
        return new RecordItem
        {
            Id = GetAttributeAsLong(item, "Id"),
            BirthYear = GetAttributeAsInt(item, "BirthYear"),
            Club = GetAttributeValue(item, "Club"),
            Distance = GetAttributeValue(item, "Distance"),
            FirstName = GetAttributeValue(item, "FirstName"),
            LastName = GetAttributeValue(item, "LastName"),
            Place = GetAttributeValue(item, "Place"),
            Stroke = GetAttributeValue(item, "Stroke"),
            Time = timePeriod.ToString(),
            Year = GetAttributeAsInt(item, "Year")
        };
    }

    #endregion

}
