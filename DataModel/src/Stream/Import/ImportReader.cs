using System.Globalization;
using DataModel.Localizations;

namespace DataModel.Stream.Import;

/// <summary>
/// Base of the readers that import text files into the competition: the context they fill, the
/// settings whose distances and strokes they look up, and the parsing of the values their columns
/// share.
/// </summary>
public abstract class ImportReader : StreamBase
{
    /// <summary>
    /// Any of the three line-ending styles, so files from any platform read the same.
    /// </summary>
    protected const string LineSplitter = "\r\n|\r|\n";

    protected readonly DataContext context;
    protected readonly ILocalizationManager localizationManager;

    protected ImportReader(Settings settings, ILocalizationManager localizationManager, DataContext context)
        : base(settings)
    {
        this.localizationManager = localizationManager;
        this.context = context;
    }

    protected CompetitionInfo Competition => this.context.Competition;

    /// <summary>
    /// The line at index, trimmed, and moves index past it; past the end it gives an empty string.
    /// </summary>
    protected string GetNextLine(string[] lines, ref int index)
    {
        return index < lines.Length ? lines[index++].Trim() : string.Empty;
    }

    /// <summary>
    /// Throws a FormatException when the text is not a date in the given format.
    /// </summary>
    protected DateTime ParseDate(string text, string format)
    {
        return DateTime.ParseExact(text.Trim(), format, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A time of day as "HH:mm", the form Time reads; unreadable text gives an empty string, which
    /// Time reads as 00:00.
    /// </summary>
    protected string ParseTime(string text)
    {
        return TimeSpan.TryParse(text.Trim(), CultureInfo.InvariantCulture, out var time) ? time.ToString(@"hh\:mm") : string.Empty;
    }

    /// <summary>
    /// Unreadable text gives 0.
    /// </summary>
    protected int ParseInt(string text)
    {
        return this.ParseNullableInt(text) ?? 0;
    }

    /// <summary>
    /// Unreadable text gives null.
    /// </summary>
    protected int? ParseNullableInt(string text)
    {
        return int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : null;
    }

    /// <summary>
    /// "Z" or "Ž" (any case) is female; anything else is male.
    /// </summary>
    protected Gender ParseGender(string text)
    {
        return IsFemale(text) ? Gender.Female : Gender.Male;
    }

    /// <summary>
    /// "M" is male and "Z" or "Ž" female (any case); anything else is mixed.
    /// </summary>
    protected Gender ParseGenderMix(string text)
    {
        if (IsFemale(text))
        {
            return Gender.Female;
        }

        return string.Equals(text.Trim(), "M", StringComparison.OrdinalIgnoreCase) ? Gender.Male : Gender.Mix;
    }

    private static bool IsFemale(string text)
    {
        var code = text.Trim();
        return string.Equals(code, "Z", StringComparison.OrdinalIgnoreCase) || string.Equals(code, "Ž", StringComparison.OrdinalIgnoreCase);
    }
}
