/*
 * Builds events and sessions in the data context from a comma-separated schedule file.
 * LoadSchedule skips the first line and passes each other line to LoadEvent, which ignores rows
 * with fewer than 20 columns. An event is added only when its distance and stroke resolve from the
 * settings. Sessions are shared by number, and finals and semifinals are linked to the last
 * matching event already added, so row order matters.
 */
using DataModel.Extensions;
using DataModel.Localizations;
using System.Text.RegularExpressions;

namespace DataModel.Stream.Import;

public class ScheduleReader : ImportReader
{
    public ScheduleReader(Settings settings, ILocalizationManager localizationManager, DataContext context)
        : base(settings, localizationManager, context)
    { }

    #region Public Methods

    public void LoadSchedule(string filePath)
    {
        if (!File.Exists(filePath))
        {
            throw new FileNotFoundException($"Soubor {filePath} se napodařilo nalést.");
        }
        var bytes = File.ReadAllBytes(filePath);
        var content = context.DefaultEncoding.GetString(bytes);
        var lines = Regex.Split(content, LineSplitter);
        // Starting at 1 skips the header row.
        for (int i = 1; i < lines.Length; i++)
        {
            LoadEvent(lines[i]);
        }
    }

    #endregion Public Methods

    #region Private Methods

    private void LoadEvent(string line)
    {
        var row = new Row(line, ',');
        if (row.Columns.Count < 20)
        {
            return;
        }
        var eventNumber = ParseInt(row[2]);
        var distanceName = row[3];
        var strokeName = row[4].Replace(" ", "");
        var strokeShort = distanceName[^1].ToString();
        var categoryIds = row[6].Split(';', StringSplitOptions.RemoveEmptyEntries);
        var minAge = ParseInt(row[8]);
        var maxAge = ParseInt(row[9]);
        // Code 5 means female; every other value is read as male, as the schedule export writes
        // them.
        var gender = ParseInt(row[10]) == 5 ? Gender.Female : Gender.Male;
        var limit = ParseInt(row[11]);
        // "A" in column 12 marks a final; otherwise "A" in column 13 marks a semifinal, both
        // ignoring case. Any other row is a heat.
        var eventType = "A".Equals(row[12], StringComparison.InvariantCultureIgnoreCase) ? EventType.Final : "A".Equals(row[13], StringComparison.InvariantCultureIgnoreCase) ? EventType.Semifinal : EventType.Heat;
        var date = ParseDate(row[15], "yyyy-d-M");
        var warmUpTime = ParseTime(row[16]);
        var sessionTime = ParseTime(row[17]);
        var timePlace = ParseInt(row[18]);
        var sessionNumber = ParseInt(row[19]);
        var sessionName = row[20];
        // Any positive limit turns on a competitors limit, while zero or a negative value means no
        // limit.
        var limitType = limit > 0 ? LimitType.CompetitorsLimit : LimitType.NoLimit;

        // The first row with a given session number creates the session, so date, name and times
        // on later rows with that number are ignored.
        var session = GetSessionByNumber(sessionNumber, date, sessionName, warmUpTime, sessionTime);
        var distance = Settings.Distances.TryFindByName(strokeName);
        var stroke = Settings.Strokes.TryFindByExportName(strokeShort);
        var categories = new List<Category>();

        foreach (var categoryId in categoryIds)
        {
            // Category ids are trimmed and matched by short name (ignoring case) and by the
            // event's gender. Ids with no match are dropped without any message.
            var category = context.Categories.FirstOrDefault(c => c.ShortName.Equals(categoryId.Trim(), StringComparison.InvariantCultureIgnoreCase) && c.Gender == gender);
            if (category != null)
            {
                categories.Add(category);
            }
        }

        if (distance != null && stroke != null)
        {
            Event? prevEvent = null;
            if (eventType != EventType.Heat)
            {
                // LastOrDefault takes the most recently added event with the same distance name,
                // stroke short name and gender. A final or semifinal must therefore come after its
                // earlier round in the file.
                prevEvent = context.Events.LastOrDefault(e => e.Distance.Name.Equals(distance.Name) && e.Stroke.ShortName.Equals(stroke.ShortName) && e.Gender == gender);
            }
            var name = $"{distance.Name} {stroke.Name} {gender.GetName(true)}";
            var evt = new Event(name, eventNumber, categories.ToArray(), Seeding.Normal, eventType, prevEvent, distance, stroke, gender, limitType, limit, 0);
            evt.Session = session;
            context.Events.Add(evt);
        }

    }

    private Session GetSessionByNumber(int sessionNumber, DateTime date, string name, string warmUpBegin, string sessionBegin)
    {
        var session = context.Sessions.FirstOrDefault(s => s.SessionNumber == sessionNumber);
        if (session == null)
        {
            // Warm-up and session start times come from the row's text. The second Time argument
            // is left at its default and the last string is empty.
            session = new Session(sessionNumber, name, date, new Time(warmUpBegin), new Time(), new Time(sessionBegin), string.Empty);
            context.Sessions.Add(session);
        }
        return session;
    }
    #endregion Private Methods
}
