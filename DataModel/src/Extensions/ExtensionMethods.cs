using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Text;
using System.Xml.Linq;
using iTextSharp.text.pdf;
using DataModel.Localizations;
using DataModel.Serialization.Competition.Data;
using SwimMeetManager.Core;
using SwimMeetManager.Core.Extensions;
#pragma warning disable IL2026

namespace DataModel.Extensions;

/// <summary>
/// Provides extension methods for various data types (Universal class)
/// </summary>
public static class ExtensionMethods
{
    /// <summary>
    /// These Czech constants are both display text and parse keys: GetGender matches incoming
    /// strings against them exactly, so changing a value also changes which input strings are
    /// recognised.
    /// </summary>
    private const string Male = "Muž";
    private const string Female = "Žena";
    private const string Males = "Muži";
    private const string Females = "Ženy";
    private const string Mix = "Mix";
    private const string Na = "NA";

    #region printCategory
    private const string StatictextPrintcategory = "Text";
    private const string DatetimePrintcategory = "Datum a čas";
    private const string CompetitiornamePrintcategory = "Závodník";
    private const string ClubPrintcategory = "Klub";
    private const string EventPrintcategory = "Disciplína";
    private const string PositionPrintcategory = "Pozice";
    private const string CategoryPrintcategory = "Kategorie";
    private const string FinaltimePrintcategory = "Výsledný čas";
    private const string FinapointsPrintcategory = "Fina body";
    #endregion printCategory

    private const string Heat = "Rozplavby";
    private const string Semifinal = "Semifinále";
    private const string Final = "Finále";

    #region Gender
    /// <summary>
    /// Gets name of gender in czech language.
    /// </summary>
    /// <param name="gender">Gender type</param>
    /// <returns>Gender string value</returns>
    public static string GetName(this Gender gender)
    {
        switch (gender)
        {
            case Gender.Male:
                return Male;
            case Gender.Female:
                return Female;
            default:
                return Na;
        }
    }

    /// <summary>
    /// Gets name of gender in czech language, plural means returns always male or female, no mix.
    /// </summary>
    /// <param name="gender">Gender type</param>
    /// <param name="plural">True if always plural, false otherwise</param>
    /// <returns>Gender string value</returns>
    public static string GetName(this Gender gender, bool plural)
    {
        // The plural flag is not read. Male and female map to plural forms and every other value
        // maps to "Mix", whereas the one-argument overload returns "NA" for other values.
        switch (gender)
        {
            case Gender.Male:
                return Males;
            case Gender.Female:
                return Females;
            default:
                return Mix;
        }
    }

    /// <summary>
    /// Gets gender name in context language
    /// </summary>
    /// <param name="gender">Gender type</param>
    /// <param name="localizationManager">Context language</param>
    /// <returns>Gender name</returns>
    public static string GetName(this Gender gender, ILocalizationManager localizationManager)
    {
        switch (gender)
        {
            case Gender.Male:
                return localizationManager.Localization.MenTitle;
            case Gender.Female:
                return localizationManager.Localization.WomenTitle;
            default:
                return localizationManager.Localization.MixTitle;
        }
    }

    /// <summary>
    /// Returns shortened gender string value
    /// </summary>
    /// <param name="gender">Gender type</param>
    /// <returns>Gender string value</returns>
    public static string GetShortName(this Gender gender)
    {
        switch (gender)
        {
            case Gender.Male:
                return "M";
            case Gender.Female:
                return "Ž";
            default:
                return "X";
        }
    }

    /// <summary>
    /// Returns shortened gender invariant string value
    /// </summary>
    /// <param name="gender">Gender type</param>
    /// <returns>Gender string value</returns>
    public static string GetShortNameInvariant(this Gender gender)
    {
        // This is the ASCII counterpart of GetShortName: female maps to "Z" rather than "Ž", so
        // the result has no diacritics.
        switch (gender)
        {
            case Gender.Male:
                return "M";
            case Gender.Female:
                return "Z";
            default:
                return "X";
        }
    }

    /// <summary>
    /// Gets gender type from string value.
    /// </summary>
    /// <param name="genderName">Gender string value</param>
    /// <returns>Gender enum value</returns>
    public static Gender GetGender(this string genderName)
    {
        // The match is exact and case-sensitive, and both singular and plural forms are accepted.
        // Any other string, including "Mix", "NA" or a differently cased name, falls through to
        // Gender.Mix.
        switch (genderName)
        {
            case Males:
            case Male:
                return Gender.Male;
            case Females:
            case Female:
                return Gender.Female;
            default:
                return Gender.Mix;
        }
    }
    #endregion Gender

    #region LimitType
    /// <summary>
    /// Returns all LimitType values as strings
    /// </summary>
    /// <param name="limitType">LimitType type</param>
    /// <returns>LimitType string values</returns>
    public static string[] GetNames(this LimitType limitType)
    {
        // The result has one entry per enum name, in declaration order, so an index in the array
        // lines up with that position in Enum.GetNames. A member without a Description attribute
        // yields an empty string here.
        var names = Enum.GetNames(typeof(LimitType));
        for (var i = 0; i < names.Length; i++)
            names[i] = ((LimitType)Enum.Parse(typeof(LimitType), names[i])).GetDescription();

        return names;
    }

    /// <summary>
    /// Gets LimitType enum from string description.
    /// </summary>
    /// <param name="limitTypeName">LimitType string description</param>
    /// <returns>LimitType enum type</returns>
    public static LimitType GetLimitType(this string limitTypeName)
    {
        // The comparison is case-insensitive, against each member's Description. Unmatched input
        // returns NoLimit. An empty string also matches any member whose description is empty, and
        // the first such member in this order wins.
        if (string.Equals(limitTypeName, LimitType.NoLimit.GetDescription(), StringComparison.OrdinalIgnoreCase)) return LimitType.NoLimit;
        if (string.Equals(limitTypeName, LimitType.TimeLimit.GetDescription(), StringComparison.OrdinalIgnoreCase)) return LimitType.TimeLimit;
        if (string.Equals(limitTypeName, LimitType.CompetitorsLimit.GetDescription(), StringComparison.OrdinalIgnoreCase)) return LimitType.CompetitorsLimit;
        if (string.Equals(limitTypeName, LimitType.HeatsLimit.GetDescription(), StringComparison.OrdinalIgnoreCase)) return LimitType.HeatsLimit;
        if (string.Equals(limitTypeName, LimitType.DefaultLimit.GetDescription(), StringComparison.OrdinalIgnoreCase)) return LimitType.DefaultLimit;

        return LimitType.NoLimit;
    }
    #endregion LimitType

    #region PrintCategory
    /// <summary>
    /// Gets print category name in czech.
    /// </summary>
    /// <param name="printCategory">Print category enum value</param>
    /// <returns>Czech print category name</returns>
    public static string GetName(this PrintCategory printCategory)
    {
        switch (printCategory)
        {
            case PrintCategory.StaticText:
                return StatictextPrintcategory;
            case PrintCategory.DateTime:
                return DatetimePrintcategory;
            case PrintCategory.CompetitorName:
                return CompetitiornamePrintcategory;
            case PrintCategory.Club:
                return ClubPrintcategory;
            case PrintCategory.Event:
                return EventPrintcategory;
            case PrintCategory.Position:
                return PositionPrintcategory;
            case PrintCategory.Category:
                return CategoryPrintcategory;
            case PrintCategory.FinalTime:
                return FinaltimePrintcategory;
            case PrintCategory.FinaPoints:
                return FinapointsPrintcategory;
            default:
                return Na;
        }
    }

    /// <summary>
    /// Gets all print category names in czech
    /// </summary>
    /// <param name="printCategory">Print category enum value</param>
    /// <returns>All print category czech names</returns>
    public static string[] GetNames(this PrintCategory printCategory)
    {
        var names = Enum.GetNames(typeof(PrintCategory));
        for (var i = 0; i < names.Length; i++)
            names[i] = ((PrintCategory)Enum.Parse(typeof(PrintCategory), names[i])).GetName();

        return names;
    }

    /// <summary>
    /// Gets print category enum value from czech string
    /// </summary>
    /// <param name="printCategoryName">Czech string representation</param>
    /// <returns>Print category enum value</returns>
    public static PrintCategory GetPrintCategory(this string printCategoryName)
    {
        // Comparison uses culture-sensitive ToLower on both sides. Unmatched text, including the
        // "Text" label, yields StaticText, so free text round-trips as static text. A null input
        // throws here.
        if (printCategoryName.ToLower() == DatetimePrintcategory.ToLower()) return PrintCategory.DateTime;
        if (printCategoryName.ToLower() == CompetitiornamePrintcategory.ToLower()) return PrintCategory.CompetitorName;
        if (printCategoryName.ToLower() == ClubPrintcategory.ToLower()) return PrintCategory.Club;
        if (printCategoryName.ToLower() == EventPrintcategory.ToLower()) return PrintCategory.Event;
        if (printCategoryName.ToLower() == PositionPrintcategory.ToLower()) return PrintCategory.Position;
        if (printCategoryName.ToLower() == CategoryPrintcategory.ToLower()) return PrintCategory.Category;
        if (printCategoryName.ToLower() == FinaltimePrintcategory.ToLower()) return PrintCategory.FinalTime;
        if (printCategoryName.ToLower() == FinapointsPrintcategory.ToLower()) return PrintCategory.FinaPoints;

        return PrintCategory.StaticText;
    }
    #endregion PrintCategory

    #region EventType
    /// <summary>
    /// Returns event type name for <see cref="EventType"/>
    /// </summary>
    /// <param name="eventType"><see cref="EventType"/> value</param>
    /// <returns>Event type name</returns>
    public static string GetName(this EventType eventType)
    {
        switch (eventType)
        {
            case EventType.Heat:
                return Heat;
            case EventType.Semifinal:
                return Semifinal;
            case EventType.Final:
                return Final;
            default:
                return Na;
        }
    }

    /// <summary>
    /// Returns event type name for <see cref="EventType"/> for specific language
    /// </summary>
    /// <param name="eventType"><see cref="EventType"/> value</param>
    /// <param name="localization">Specific language</param>
    /// <returns>Event type name</returns>
    public static string GetName(this EventType eventType, PrintLocalization localization)
    {
        switch (eventType)
        {
            case EventType.Heat:
                return localization.EventTypeHeat;
            case EventType.Semifinal:
                return localization.EventTypeSemifinal;
            case EventType.Final:
                return localization.EventTypeFinal;
            default:
                return Na;
        }
    }

    /// <summary>
    /// Returns one letter represenation of <see cref="EventType"/>
    /// </summary>
    /// <param name="eventType"><see cref="EventType"/> value</param>
    /// <returns>One letter event type name</returns>
    public static string GetShortName(this EventType eventType)
    {
        // The one-letter codes come from the Czech stage names. An unknown value returns the
        // two-letter "NA", so callers should not assume the result has length 1.
        switch (eventType)
        {
            case EventType.Heat:
                return "R";
            case EventType.Semifinal:
                return "S";
            case EventType.Final:
                return "F";
            default:
                return Na;
        }
    }

    /// <summary>
    /// Returns <see cref="EventType"/> value from its name
    /// </summary>
    /// <param name="eventTypeName">Event type name</param>
    /// <returns><see cref="EventType"/> value</returns>
    public static EventType GetEventType(this string eventTypeName)
    {
        // Unknown or empty text defaults to Heat, the same value that "Rozplavby" itself maps to,
        // so the caller cannot tell a failed parse from a real heat.
        if (eventTypeName.ToLower() == Heat.ToLower()) return EventType.Heat;
        if (eventTypeName.ToLower() == Semifinal.ToLower()) return EventType.Semifinal;
        if (eventTypeName.ToLower() == Final.ToLower()) return EventType.Final;

        return EventType.Heat;
    }
    #endregion EventType

    #region PointsType
    /// <summary>
    /// Gets points type name in czech.
    /// </summary>
    /// <param name="pointsType">Points type enum value</param>
    /// <returns>Czech points type name</returns>
    public static string GetName(this PointsType pointsType)
    {
        switch (pointsType)
        {
            case PointsType.Fina:
                return "Fina";
            case PointsType.Position:
                return "Umístění";
            default:
                return Na;
        }
    }
    #endregion PointsType

    #region IndividualPoints
    /// <summary>
    /// Gets individual points settings name in czech.
    /// </summary>
    /// <param name="individualPoints">Individual points settings enum value</param>
    /// <returns>Czech Individual points settings name</returns>
    public static string GetName(this IndividualPoints individualPoints)
    {
        switch (individualPoints)
        {
            case IndividualPoints.AllCompetitorEvents:
                return "Všechny výkony";
            case IndividualPoints.AllFinishedEntries:
                return "Jednotlivé výkony";
            case IndividualPoints.SpecificEventCount:
                return "Součet nejlepších";
            default:
                return Na;
        }
    }
    #endregion IndividualPoints

    #region Sequence extensions
    /// <summary>
    /// Gets <see cref="IIdentity"/> by its id from collection, null if not found
    /// </summary>
    /// <typeparam name="T"><see cref="IIdentity"/> implemented type</typeparam>
    /// <param name="source">Source collection</param>
    /// <param name="id">Id of item to be found</param>
    /// <returns>Item in collection or null value if not found</returns>
    public static T? Find<T>(this IEnumerable<T> source, long id) where T : IIdentity => source.FirstOrDefault(x => x.Id == id);

    /// <summary>
    /// Converts collection of ids to items from specific source
    /// </summary>
    /// <typeparam name="T"><see cref="IIdentity"/> implemented type</typeparam>
    /// <param name="source">Source collection</param>
    /// <param name="clubIds">Source collection of ids</param>
    /// <returns>List of <see cref="IIdentity"/> implemented objects</returns>
    public static List<T> GetItemsById<T>(this IEnumerable<T> source, IEnumerable<long> clubIds) where T : IIdentity
    {
        var result = new List<T>();
        // ReSharper disable once PossibleMultipleEnumeration
        foreach (var clubId in clubIds)
        {
            var club = source.Find(clubId);
            result.AddIf(club, club != null);
        }

        return result;
    }
    #endregion Sequence extensions

    #region PdfPTable extensions
    /// <summary>
    /// Add cell to table if its satisfied for condition.
    /// </summary>
    /// <param name="table">Table</param>
    /// <param name="cell">Cell to be add</param>
    /// <param name="condition">Condition</param>
    public static void AddCellIf(this PdfPTable table, PdfPCell cell, bool condition)
    {
        if (condition)
            table.AddCell(cell);
    }
    #endregion PdfPTable extensions

    #region IDictionary extensions
    /// <summary>
    /// Returns the value associated with the specified key, 
    /// or the default value for the type if the key is not contained in the dictionary.
    /// </summary>
    /// <typeparam name="TKey">Dictionary key type</typeparam>
    /// <typeparam name="TValue">Dictionary value type</typeparam>
    /// <param name="dict">Dictionary instance</param>
    /// <param name="key">Key to find</param>
    /// <returns><see cref="TValue"/> associated with the key or default value</returns>
    public static TValue? TryGetValue<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key) where TValue : class
    {
        // The class constraint makes default mean null. A missing key and a key stored with a null
        // value are therefore indistinguishable to the caller.
        if (!dict.TryGetValue(key, out var val))
            return default;

        return val;
    }
    #endregion IDictionary extensions

    #region Double extensions
    /// <summary>
    /// Indicates whether a specified double value is not a number (System.Double.NaN).
    /// </summary>
    /// <param name="value">A double-precision floating-point number</param>
    /// <returns>true if d evaluates to not a number (System.Double.NaN isNan); otherwise, false.</returns>
    public static bool IsNaN(this double value) => double.IsNaN(value);

    /// <summary>
    /// Rounds up double value
    /// </summary>
    /// <param name="d">Source value</param>
    /// <param name="decimals">Number of decimals</param>
    /// <returns>Rounded up value</returns>
    public static double Ceiling(this double d, int decimals)
    {
        // Scales the value, takes the ceiling, then scales back. For example, 1.231 with 2
        // decimals becomes 123.1, ceils to 124 and returns 1.24. Negative values move toward zero,
        // e.g. -1.239 gives -1.23. Binary floating point can leave tiny residues in the result.
        var multiplyBy = Math.Pow(10, decimals);
        return Math.Ceiling(d * multiplyBy) / multiplyBy;
    }
    #endregion Double extensions

    /// <summary>
    /// Gets description of enum if set, otherwise empty string
    /// </summary>
    /// <param name="enumerable">Enum type</param>
    /// <exception cref="InvalidOperationException">Field not found</exception>
    /// <exception cref="AmbiguousMatchException">More than one field found</exception>
    public static string GetDescription(this Enum enumerable)
    {
        // Enum.ToString of a value that is not a defined member, such as a combined or
        // out-of-range number, does not name a field. GetField then returns null, and the
        // null-forgiving operator does not prevent the resulting exception.
        var fieldInfo = enumerable.GetType().GetField(enumerable.ToString())!;

        var descriptionAttributes = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);

        // Only the first DescriptionAttribute is used. Members without one yield an empty string
        // rather than the member name.
        return descriptionAttributes.Length > 0 ? descriptionAttributes.First().Description : "";
    }

    /// <summary>
    /// Gets name of seeding
    /// </summary>
    /// <param name="seeding">Seeding type</param>
    /// <param name="localization">Print localization using for specific language</param>
    /// <returns>Seeding type name</returns>
    public static string GetName(this Seeding seeding, PrintLocalization localization)
    {
        switch (seeding)
        {
            case Seeding.Normal:
                return localization.SeedingNormal;
            case Seeding.Fina:
                return localization.SeedingFina;
            case Seeding.Olympics:
                return localization.SeedingOlympics;
            case Seeding.Blocks:
                return localization.SeedingBlock;
            default:
                return Na;
        }
    }

    /// <summary>
    /// Gets entry status name in czech.
    /// </summary>
    /// <param name="status">Entry status</param>
    /// <returns>Czech entry status name</returns>
    public static string GetName(this EntryStatus status)
    {
        switch (status)
        {
            case EntryStatus.Notaccepted:
                return "Nepřijato";
            case EntryStatus.Accepted:
                return "Přijato";
            case EntryStatus.Finished:
                return "Dokončeno";
            case EntryStatus.Disqualified:
                return "DSQ";
            case EntryStatus.Unregistered:
                return "Odhlášeno";
            default:
                // An EntryStatus value outside the five known members throws instead of returning
                // "NA" as the other name lookups do.
                throw new ArgumentOutOfRangeException(nameof(status), status, null);
        }
    }

    /// <summary>
    /// Gets entry status short name in czech.
    /// </summary>
    /// <param name="status">Entry status</param>
    /// <returns>Czech entry status short name</returns>
    public static string GetShortName(this EntryStatus status)
    {
        switch (status)
        {
            case EntryStatus.Notaccepted:
                return "N";
            case EntryStatus.Accepted:
                return "P";
            case EntryStatus.Finished:
                return "F";
            case EntryStatus.Disqualified:
                return "DSQ";
            case EntryStatus.Unregistered:
                return "O";
            default:
                throw new ArgumentOutOfRangeException(nameof(status), status, null);
        }
    }

    /// <summary>
    /// Capitalize source string. (Make first letter uppercase)
    /// </summary>
    /// <param name="text">Source string</param>
    /// <returns>Capitalized text</returns>
    public static string Capitalize(this string text)
    {
        // The whole string is lowercased before the first character is raised, so "ABC dEF"
        // becomes "Abc def". An empty string is returned unchanged.
        var sb = new StringBuilder(text.ToLowerInvariant());
        if (sb.Length > 0)
            sb[0] = sb[0].ToString().ToUpperInvariant()[0];

        return sb.ToString();
    }

    /// <summary>
    /// Keeps first <param name="length"></param> characters of string.
    /// </summary>
    /// <param name="text">Input string</param>
    /// <param name="length">Number of characters (length) to be kept</param>
    /// <returns>First <param name="length"></param> characters of string</returns>
    public static string Start(this string text, int length)
    {
        // Keeps the first length characters. For example, "abcdef" with 2 gives "ab". When length
        // is at least the text length, the whole text is returned unchanged.
        return text.Length <= length ? text : text[..length];
    }

    /// <summary>
    /// Formats currency with spaces every three numbers from back
    /// </summary>
    /// <param name="amount">Input integer</param>
    /// <param name="currency">Country currency</param>
    /// <returns>Formatted currency</returns>
    public static string FormatCurrency(this int amount, string currency)
    {
        // Zero is rendered as an empty string rather than "0 <currency>", so a zero amount shows a
        // blank cell.
        if (amount == 0)
            return string.Empty;

        var number = amount.ToString();
        // Spaces are inserted from the right every three digits. For example, 1234567 gives "1 234
        // 567", then " Kč" is appended. A leading minus sign counts as a character, so -123456
        // gives "- 123 456".
        for (var i = number.Length - 3; i > 0; i -= 3)
        {
            number = number.Insert(i, " ");
        }

        return number + " " + currency;
    }

    /// <summary>
    /// Returns objects which are in this collection, but are not in other collection.
    /// </summary>
    /// <typeparam name="T">Object type</typeparam>
    /// <param name="collection1">Input collection, returned items are from this collection</param>
    /// <param name="collection2">Items in this collection are skipped</param>
    /// <returns>Items in this collection, which are not contained in other collection</returns>
    public static IEnumerable<T> Complements<T>(this ICollection<T> collection1, ICollection<T> collection2)
    {
        foreach (var element in collection1)
        {
            // Null elements of collection1 are never returned. The result is lazy, so collection2
            // is searched only when enumerated, using its own Contains and therefore its own
            // equality rules.
            if (element is not null && !collection2.Contains(element))
            {
                yield return element;
            }
        }
    }

    /// <summary>
    /// Determines whether a date time is between the specified range of date times, inclusively or not.
    /// </summary>
    /// <param name="date">Date time to check</param>
    /// <param name="from">Initial date of range (inclusive)</param>
    /// <param name="to">Final date of range (inclusive)</param>
    /// <returns>True if date is in range, false otherwise</returns>
    public static bool InRange(this DateTime date, DateTime from, DateTime to)
    {
        // Both ends are inclusive, and the check compares ticks only, without regard to
        // DateTimeKind.
        return date >= from && date <= to;
    }

    /// <summary>
    /// True if zip archive has instructions.xml file
    /// </summary>
    /// <param name="reader">Zip reader</param>
    public static bool HasInstructions(this ZipReader reader)
    {
        return reader.HasEntry(InstructionsFile);
    }

    /// <summary>
    /// Gets deserialized instructions file from zip archive
    /// </summary>
    /// <param name="reader">Zip reader</param>
    /// <returns>Instructions xml object</returns>
    public static Instructions GetInstructions(this ZipReader reader)
    {
        return reader.DeserializeEntry<Instructions>(InstructionsFile);
    }

    /// <summary>
    /// The entry name is matched by ZipReader, so any case sensitivity there applies to this name.
    /// </summary>
    internal const string InstructionsFile = "Instructions.xml";

    /// <summary>
    /// Adds images to zip archive using images collection and to just saved images on local application folder.
    /// </summary>
    /// <param name="zip">Zip writer</param>
    /// <param name="imagesList">Images collection</param>
    /// <param name="images">Array of saved images</param>
    public static void AddImagesToZip(this ZipWriter zip, IdentityList<MemoryImage> imagesList, ImageFileList images)
    {
        foreach (var image in imagesList)
        {
            // First throws if an image has no entry with the same id in images. Every image in
            // imagesList must therefore already be saved before this is called.
            var imageInfo = images.First(x => x.Id == image.Id);
            zip.CreateEntry(image.Image, imageInfo.Name);
        }
    }

    /// <summary>
    /// Formats an exception into a JSON like string
    /// </summary>
    /// <param name="exception">Exception to format</param>
    /// <returns>A string representing the exception</returns>
    public static string FormatException(this Exception exception)
    {
        var builder = new StringBuilder();
        FormatExceptionInt(exception, 0, builder);

        return builder.ToString();
    }
        
    /// <summary>
    /// The output looks like XML but is assembled by hand. Only Message, StackTrace and Data values
    /// are escaped via XElement. The type name is inserted raw, and the text is indented with one
    /// tab per nesting level.
    /// </summary>
    private static void FormatExceptionInt(this Exception exception, int indent, StringBuilder sb)
    {
        void AppendData()
        {
            if (exception.Data.Count == 0)
                return;

            AppendLineIndent("<Data>");
            indent++;
            foreach (DictionaryEntry entry in exception.Data)
            {
                // Each Data key becomes an element name, so a key that is not a valid XML name,
                // such as one containing a space or starting with a digit, makes XElement throw
                // here.
                AppendNode(entry.Key.ToString()!, entry.Value?.ToString());
            }
            indent--;
            AppendLineIndent("</Data>");
        }

        void AppendLineIndent(string text)
        {
            sb.Append('\t', indent);
            sb.AppendLine(text);
        }

        void AppendNode(string nodeName, string? text)
        {
            // XElement escapes the text. A null stack trace from an exception that was never
            // thrown becomes an empty element.
            AppendLineIndent(new XElement(nodeName) { Value = text ?? "" }.ToString());
        }

        AppendLineIndent($"<Exception Type=\"{exception.GetType().FullName}\">");
        indent++;

        AppendNode("Message", exception.Message);
        AppendNode("StackTrace", exception.StackTrace);
        AppendData();

        // An AggregateException lists every inner exception. Its InnerException property is only
        // the first of those, so taking the else branch as well would print that one twice.
        if (exception is AggregateException aggregateException)
        {
            foreach (var innerException in aggregateException.InnerExceptions)
            {
                AppendLineIndent("<InnerException>");
                indent++;
                // The recursive call gets its own copy of the indent, so the decrement that
                // follows restores this level's depth.
                FormatExceptionInt(innerException, indent, sb);
                indent--;
                AppendLineIndent("</InnerException>");
            }
        }
        else if (exception.InnerException != null)
        {
            AppendLineIndent("<InnerException>");
            indent++;
            FormatExceptionInt(exception.InnerException, indent, sb);
            indent--;
            AppendLineIndent("</InnerException>");
        }

        indent--;
        AppendLineIndent("</Exception>");
    }
}
