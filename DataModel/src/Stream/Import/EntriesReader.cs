/*
 * Imports individual race entries from a text file into the data context in two phases.
 * ParseEntriesAsync reads a five-line header and turns each remaining non-blank line into a
 * LoadedEntry marked Ok, Warn or Error. To do this it checks the line against the context's events
 * and the settings' strokes and distances, without adding anything to the context. A caller may
 * then change each entry's Import flag and pass the list to LoadEntries. LoadEntries adds missing
 * clubs, then missing competitors, then the entries themselves, and returns a log of problems.
 */
using DataModel.Extensions;
using DataModel.Localizations;
using DataModel.Stream.Import;
using SwimMeetManager.Core.Extensions;
using System.Text.RegularExpressions;

namespace DataModel.Stream.Import;

public class EntriesReader : ImportReader
{
    /// <summary>
    /// Matches an event code such as "100AB" or "4x50 C". Group 1 takes the distance part ("100",
    /// "4x50") and group 2 takes the one- or two-letter stroke code ("AB", "C"). GetStroke and
    /// GetDistance both run this same match on the same code.
    /// </summary>
    private readonly Regex distanceRegex = new(EventPattern, RegexOptions.Compiled);

    private const string EventPattern = @"^([0-9]*[x/]?[0-9]*)[ ]?([a-zA-Z]{1,2})$";

    #region Constructors

    public EntriesReader(Settings settings, ILocalizationManager localizationManager, DataContext context)
        : base(settings, localizationManager, context)
    { }

    #endregion Constructors

    #region Methods

    #region Public

    public async Task<List<LoadedEntry>> ParseEntriesAsync(string filePath)
    {
        if (!File.Exists(filePath))
        {
            throw new FileNotFoundException($"Soubor {filePath} se napodařilo nalést.");
        }

        // The whole file is decoded with the context's default encoding and then cut into lines by
        // the base class's LineSplitter pattern.
        var content = File.ReadAllText(filePath, context.DefaultEncoding);
        var lines = Regex.Split(content, LineSplitter);
        var i = 0;
        // The first five lines are read in order as competition, organizer, pool, a dd.MM.yyyy
        // date and club short name, and only the club is passed on. A file with fewer than five
        // lines throws IndexOutOfRangeException here, before any entry is read.
        var competition = lines[i++].Trim();
        var organizer = lines[i++].Trim();
        var pool = lines[i++].Trim();
        var date = ParseDate(lines[i++].Trim(), "dd.MM.yyyy");
        var club = lines[i++].Trim();

        var entries = new List<LoadedEntry>();
        // The loop continues from index 5, right after the header. The entries list is filled only
        // inside this task and is returned after the await completes.
        await Task.Run(() =>
        {
            for (; i < lines.Length; i++)
            {
                var line = lines[i];
                try
                {
                    if (!string.IsNullOrWhiteSpace(line))
                    {
                        var entry = LoadEntry(club, line);
                        entries.Add(entry);
                    }
                }
                catch (Exception e)
                {
                    // Any exception from one line becomes an Error entry that carries the
                    // exception message and the raw line, so the remaining lines are still parsed.
                    entries.Add(new LoadedEntry(e.Message, line, EntryState.Error));
                }
            }
        });
        return entries;
    }

    public List<LoadEntryLineResult> LoadEntries(List<LoadedEntry> entries)
    {
        var clubs = new List<EntryClub>();
        var competitors = new List<EntryCompetitor>();
        var log = new List<LoadEntryLineResult>();

        // Error entries are logged whatever their Import flag is, so every unparsed line shows up
        // in the result.
        foreach (var entry in entries.Where(e => e.State == EntryState.Error))
        {
            log.Add(new LoadEntryLineResult(MessageSeverityEnum.Error, entry.Line, entry.ErrorMessage));
        }

        foreach (var entry in entries.Where(e => e.Import && e.State != EntryState.Error))
        {
            // Contains uses the overridden Equals methods. Rows whose club differs only in case
            // yield one EntryClub, and rows for the same competitor yield one EntryCompetitor.
            clubs.AddIf(entry.Club, !clubs.Contains(entry.Club));
            competitors.AddIf(entry.Competitor, !competitors.Contains(entry.Competitor));
        }

        // The order matters. CreateNewCompetitors looks up each competitor's club in
        // context.Clubs, and CreateNewEntries looks up competitors in context.Competitors, so each
        // step relies on what the step before it added.
        CreateNewClubs(clubs);
        CreateNewCompetitors(competitors, log);
        CreateNewEntries(entries, log);
        return log;
    }

    #endregion Public

    #region Private

    /// <summary>
    /// Only short names not already in the context (compared ignoring case) become new clubs. The
    /// short name fills both name arguments, and the other four strings are empty.
    /// </summary>
    private void CreateNewClubs(List<EntryClub> clubs)
    {
        var newClubs = new List<Club>();
        foreach (var club in clubs)
        {
            var cl = FindClub(club.ShortName);
            if (cl == null)
            {
                newClubs.Add(new Club(club.ShortName, club.ShortName, string.Empty, string.Empty, string.Empty, string.Empty));
            }
        }
        context.Clubs.AddRange(newClubs);
    }

    /// <summary>
    /// A competitor that FindCompetitor already finds is reused as it is. Otherwise its club must
    /// exist in the context; if it does not, an error with empty line text is logged and no
    /// competitor is made. That competitor's entries then fail later with a not-found message.
    /// </summary>
    private void CreateNewCompetitors(List<EntryCompetitor> competitors, List<LoadEntryLineResult> log)
    {
        var newCompetitors = new List<Competitor>();
        foreach (var competitor in competitors)
        {
            var comp = FindCompetitor(competitor);
            if (comp == null)
            {
                var cl = FindClub(competitor.Club.ShortName);
                if (cl != null)
                {
                    var c = new Competitor(competitor.FirstName, competitor.LastName, string.Empty, competitor.Gender, competitor.BirthYear, competitor.RegistrationNumber)
                    {
                        Club = cl
                    };
                    newCompetitors.Add(c);
                }
                else
                {
                    log.Add(new LoadEntryLineResult(MessageSeverityEnum.Error, string.Empty, $"Klub {competitor.Club} pro závodníka {competitor.FirstName} {competitor.LastName} nebyl nalezen."));
                }
            }
        }
        context.Competitors.AddRange(newCompetitors);
    }

    private void CreateNewEntries(List<LoadedEntry> entries, List<LoadEntryLineResult> log)
    {
        var newEntries = new List<EntryIndividual>();
        // Each entry with Import set gets exactly one outcome: a logged parse error, a logged
        // missing competitor, a new EntryIndividual, or a logged duplicate when the competitor
        // already has an entry for that event.
        foreach (var entry in entries.Where(e => e.Import))
        {
            var competitor = entry.State == EntryState.Error ? null : FindCompetitor(entry.Competitor);
            if (entry.State == EntryState.Error)
            {
                log.Add(new LoadEntryLineResult(MessageSeverityEnum.Error, entry.Line, entry.ErrorMessage));
            }
            else if (competitor == null)
            {
                log.Add(new LoadEntryLineResult(MessageSeverityEnum.Error, entry.Line, $"Závodník {entry.Competitor.FirstName} {entry.Competitor.LastName} ({entry.Club.ShortName}) s číslem registrace {entry.Competitor.RegistrationNumber} nenalezen."));
            }
            else if (!competitor.HasEntry(entry.Event.Id))
            {
                var en = new EntryIndividual(entry.EntryTime, entry.Event, entry.OutOfCompetition, competitor);
                newEntries.Add(en);
                // In debug runs the new entry is also given a final time and evenly spread split
                // times by SetSplits.
                if (Env.IsDebug)
                {
                    SetSplits(en);
                }
            }
            else
            {
                log.Add(new LoadEntryLineResult(MessageSeverityEnum.Error, "", $"Závodník {competitor.FullName} ({entry.Club.ShortName}) má již přihlášenou přihlášku do disciplíny číslo {entry.Event.EventNumber}."));
            }
        }
        context.IndividualEntries.AddRange(newEntries);
    }

    /// <summary>
    /// Parse failures and unknown event numbers give Error entries. Otherwise the stroke and
    /// distance are read from the event code and checked against the event, and a non-null message
    /// from CheckEvent turns the entry into Warn while keeping the message.
    /// </summary>
    private LoadedEntry LoadEntry(string clubShortName, string line)
    {
        var item = ParseEntryItem(clubShortName, line);
        if (item.HasError)
        {
            return new LoadedEntry(item.ErrorMessage, line, EntryState.Error);
        }
        var evt = context.Events.FirstOrDefault(e => e.EventNumber == item.EventNumber);
        if (evt == null)
        {
            return new LoadedEntry($"Disciplína s číslem {item.EventNumber} neexistuje.", line, EntryState.Error);
        }

        var stroke = GetStroke(item.EventShortName);
        var distance = GetDistance(item.EventShortName);
        var errorMessage = CheckEvent(item, evt, stroke, distance);

        var state = string.IsNullOrEmpty(errorMessage) ? EntryState.Ok : EntryState.Warn;
        var club = new EntryClub(item.Club);
        var competitor = new EntryCompetitor(item.FirstName, item.LastName, item.BirthYear, item.Gender, item.RegistrationNumber, club);
        // Import starts true only for Ok entries. Warn entries are kept but LoadEntries skips them
        // unless a caller sets Import.
        return new LoadedEntry(club, competitor, item.EntryTime, evt, item.OutOfCompetition, line, errorMessage, state)
        {
            Import = state == EntryState.Ok
        };
    }

    /// <summary>
    /// The checks run in this order, and the first one that fails gives the message: unknown
    /// stroke, unknown distance, stroke or distance differing from the event, relay event, non-heat
    /// event. The stroke is compared by CstvShortName and the distance by Name. Null means the
    /// entry fits the event.
    /// </summary>
    private string? CheckEvent(EntryItem item, Event evt, Stroke? stroke, Distance? distance)
    {
        string? error = null;
        if (stroke == null)
        {
            error = $"Neznámý plavecký způsob disciplíny {item.EventShortName}.";
        }
        else if (distance == null)
        {
            error = $"Neznámá plavecká trať disciplíny {item.EventShortName}.";
        }
        else if (!string.Equals(evt.Stroke.CstvShortName, stroke.CstvShortName) || !string.Equals(evt.Distance.Name, distance.Name))
        {
            return $"Disciplína číslo {item.EventNumber} ({evt.Name}) nesouhlasí s disciplínou {distance.Name} {stroke.ShortName} zadanou v přihlášce závodníka.";
        }
        else if (evt.IsRelay)
        {
            error = $"Disciplína s číslem {item.EventNumber} je určena pro štafety.";
        }
        else if (evt.EventType != EventType.Heat)
        {
            error = "Nelze přidat přihlášku do finále nebo semifinále.";
        }
        return error;
    }

    /// <summary>
    /// Columns are read in this order: last name (capitalized), first name, birth year, club (only
    /// when the header club is empty), gender, event number, event code, entry time, swim date,
    /// swim city, registration number, and an optional out-of-competition value.
    /// </summary>
    private EntryItem ParseEntryItem(string clubShortName, string line)
    {
        var item = new EntryItem();
        item.Club = clubShortName;
        // An empty header club means each row carries its own club column, which is why that mode
        // asks for two more columns.
        var useClubFromFile = string.IsNullOrEmpty(clubShortName);
        var row = new Row(line, ColumnSeparator);
        if (useClubFromFile)
        {
            if (row.Columns.Count < 11)
            {
                item.ErrorMessage = "Řádek musí obsahovat minimálně 11 sloupců.";
                return item;
            }
        }
        else if (row.Columns.Count < 9)
        {
            item.ErrorMessage = "Řádek musí obsahovat minimálně 9 sloupců.";
            return item;
        }

        var i = 0;
        item.LastName = row[i++].Capitalize();
        item.FirstName = row[i++];
        var birthYear = ParseNullableInt(row[i++]);
        if (useClubFromFile)
        {
            item.Club = row[i++];
        }
        item.Gender = ParseGender(row[i++]);
        var eventNumber = ParseNullableInt(row[i++]);
        item.EventShortName = row[i++];
        item.EntryTime = ParseSwimTime(row[i++]);
        item.SwimDate = row[i++];
        item.SwimCity = row[i++];
        item.RegistrationNumber = row[i++];
        if (i < row.Columns.Count)
        {
            // The entry is out of competition only when the value is above 1: "2" sets it, while
            // "1" or "0" does not.
            item.OutOfCompetition = ParseInt(row[i++]) > 1;
        }
        // Birth year and event number are checked only after every column is read. An exception
        // thrown by a parse call above escapes first, and ParseEntriesAsync turns it into an Error
        // entry.
        if (birthYear != null)
        {
            item.BirthYear = (int)birthYear;
        }
        else
        {
            item.ErrorMessage = "Ročník narození musí mít číselný formát";
            return item;
        }
        if (eventNumber != null)
        {
            item.EventNumber = (int)eventNumber;
        }
        else
        {
            item.ErrorMessage = "Číslo disciplíny musí mít číselný formát";
            return item;
        }
        // This can only trigger when the club comes from the row and that column is empty, since a
        // non-empty header club was already copied in.
        if (string.IsNullOrEmpty(item.Club))
        {
            item.ErrorMessage = "Není vyplněna zkratka klubu";
            return item;
        }
        return item;
    }

    /// <summary>
    /// A blank time gives a default TimePeriod, which becomes the entry time. Shorter strings are
    /// padded with leading zeros to eight characters before parsing, so "1:05.32" becomes
    /// "01:05.32".
    /// </summary>
    private TimePeriod ParseSwimTime(string time)
    {
        if (string.IsNullOrWhiteSpace(time))
        {
            return new TimePeriod();
        }
        else
        {
            if (time.Length < 8)
            {
                time = time.PadLeft(8, '0');
            }
            return TimePeriod.ParseExact(time);
        }
    }

    /// <summary>
    /// A one-letter code is compared with each stroke's CstvShortName and a two-letter code with
    /// its ShortName, both ignoring case. Only strokes whose CompetitionType flags include the
    /// current competition's type qualify. A code the pattern rejects gives null.
    /// </summary>
    private Stroke? GetStroke(string eventName)
    {
        var match = distanceRegex.Match(eventName);
        if (match.Success)
        {
            var strokeName = match.Groups[2].Value;
            var oneChar = strokeName.Length == 1;
            return Settings.Strokes.FirstOrDefault(s => s.CompetitionType.HasFlag((StrokeType)Competition.CompetitionType) && string.Equals(oneChar ? s.CstvShortName : s.ShortName, strokeName, StringComparison.OrdinalIgnoreCase));
        }
        return null;
    }

    /// <summary>
    /// The distance part, such as "4x50" or "100", must equal a distance Name ignoring case. Only
    /// distances flagged for the current competition type are searched.
    /// </summary>
    private Distance? GetDistance(string eventName)
    {
        var match = distanceRegex.Match(eventName);
        if (match.Success)
        {
            var distanceName = match.Groups[1].Value;
            return Settings.Distances.FirstOrDefault(d => d.CompetitionType.HasFlag((DistanceType)Competition.CompetitionType) && string.Equals(d.Name, distanceName, StringComparison.OrdinalIgnoreCase));
        }
        return null;
    }

    private Club? FindClub(string shortName)
    {
        return context.Clubs.FirstOrDefault(x => string.Equals(x.ShortName, shortName, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// A competitor is matched on birth year, gender, first name, last name and club short name,
    /// with text compared ignoring case. The registration number plays no part here.
    /// </summary>
    private Competitor? FindCompetitor(EntryCompetitor item)
    {
        return context.Competitors.FirstOrDefault(c => c.BirthYear == item.BirthYear
        && c.Gender == item.Gender
        && c.LastName.Equals(item.LastName, StringComparison.OrdinalIgnoreCase)
        && c.FirstName.Equals(item.FirstName, StringComparison.OrdinalIgnoreCase)
        && c.Club.ShortName.Equals(item.Club.ShortName, StringComparison.OrdinalIgnoreCase));
    }


    /// <summary>
    /// The Conditional attribute drops calls to this method from builds without the DEBUG symbol. A
    /// zero final time is filled from the entry time, or a zero entry time from the final time.
    /// </summary>
    [System.Diagnostics.Conditional("DEBUG")]
    private void SetSplits(EntryBase entry)
    {
        if (entry.FinalTime.Time == 0)
        {
            entry.FinalTime = entry.EntryTime;
        }
        else if (entry.EntryTime.Time == 0)
        {
            entry.EntryTime = entry.FinalTime;
        }
        var splitLength = entry.Event.GetSplitLength();
        // Splits are placed every split length, up to but not including the full distance. For 100
        // m with 50 m splits, the only split is at 50 with half the final time.
        for (int i = splitLength; i < entry.Event.Distance.Length; i += splitLength)
        {
            entry.SplitTimes.Add(new Split(i, entry.FinalTime.Time / (entry.Event.Distance.Length / i)));
        }
    }

    #endregion Private

    #endregion Methods

    #region SubClasses

    public class LoadedEntry
    {
        /// <summary>
        /// This constructor builds an error-only entry whose Club, Competitor and Event stay null.
        /// Callers check State before reading them, as CreateNewEntries does.
        /// </summary>
        public LoadedEntry(string errorMessage, string line, EntryState state = EntryState.Error)
        {
            ErrorMessage = errorMessage;
            Line = line;
            State = state;
        }

        public LoadedEntry(EntryClub club, EntryCompetitor competitor, TimePeriod entryTime, Event evt, bool outOfCompetition, string line, string? errorMessage = null, EntryState state = EntryState.Ok)
        {
            Club = club;
            Competitor = competitor;
            EntryTime = entryTime;
            Event = evt;
            OutOfCompetition = outOfCompetition;
            Line = line;
            ErrorMessage = errorMessage;
            State = state;
        }

        public EntryClub Club { get; }
        public EntryCompetitor Competitor { get; }
        public string? ErrorMessage { get; }
        public EntryState State { get; }
        public string Line { get; } = string.Empty;
        public TimePeriod EntryTime { get; }
        public Event Event { get; }
        public bool OutOfCompetition { get; }
        public bool Import { get; set; } = false;
    }

    public class EntryClub
    {
        public EntryClub(string shortName)
        {
            ShortName = shortName;
        }

        #region Properties

        public string ShortName { get; }

        #endregion Properties

        public override string ToString()
        {
            return ShortName;
        }

        /// <summary>
        /// Equality compares hash codes of the lowercased short name, so "ABC" and "abc" are equal.
        /// Any object with the same hash code also counts as equal.
        /// </summary>
        public override bool Equals(object? obj)
        {
            return this.GetHashCode() == obj?.GetHashCode();
        }

        public override int GetHashCode()
        {
            return ShortName.ToLower().GetHashCode();
        }
    }

    public class EntryCompetitor
    {
        public EntryCompetitor(string firstName, string lastName, int birthYear, Gender gender, string registrationNumber, EntryClub club)
        {
            FirstName = firstName;
            LastName = lastName;
            BirthYear = birthYear;
            Gender = gender;
            RegistrationNumber = registrationNumber;
            Club = club;
            // Id hashes the registration number when there is one. Otherwise it hashes a key built
            // from the lowercased last name, first name, birth year, gender and club short name.
            // Equals and GetHashCode use Id alone.
            if (string.IsNullOrEmpty(registrationNumber))
            {
                Id = $"{lastName.ToLower()}_{firstName.ToLower()}_{birthYear}_{gender}_{club.ShortName.ToLower()}".GetHashCode();
            }
            else
            {
                Id = registrationNumber.GetHashCode();
            }
        }

        #region Properties

        public int Id { get; }
        public string FirstName { get; }
        public string LastName { get; }
        public int BirthYear { get; }
        public Gender Gender { get; }
        public string RegistrationNumber { get; }
        public EntryClub Club { get; }

        #endregion Properties

        #region Methods

        #region Public

        public override string ToString()
        {
            return $"{LastName} {FirstName} ({Club.ShortName})";
        }

        #endregion Public

        #region Override

        public override int GetHashCode()
        {
            return Id;
        }

        public override bool Equals(object? obj)
        {
            return GetHashCode() == obj?.GetHashCode();
        }

        #endregion Override

        #endregion Methods
    }

    /// <summary>
    /// A mutable record filled column by column by ParseEntryItem. A non-empty ErrorMessage marks
    /// it as failed, and the fields after the failing one may be unset.
    /// </summary>
    public class EntryItem
    {
        #region Properties

        #region Methods

        #region Public

        public override string ToString()
        {
            return $"{LastName.ToUpper()} {FirstName} ({Club}) - {EventNumber}.) {EventShortName}";
        }

        #endregion Public

        #endregion Methods
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int BirthYear { get; set; }
        public string Club { get; set; }
        public Gender Gender { get; set; }
        public int EventNumber { get; set; }
        public string EventShortName { get; set; }
        public TimePeriod EntryTime { get; set; }
        public string SwimDate { get; set; }
        public string SwimCity { get; set; }
        public string RegistrationNumber { get; set; }
        public bool OutOfCompetition { get; set; }
        public string? ErrorMessage { get; set; }
        public bool HasError => !string.IsNullOrEmpty(ErrorMessage);

        #endregion Properties
    }

    /// <summary>
    /// Ok entries are imported by default. Warn entries were parsed but do not fit their event, and
    /// Error entries could not be parsed or matched to an event number.
    /// </summary>
    public enum EntryState
    {
        Ok,
        Warn,
        Error
    }

    #endregion SubClasses
}
