/*
 * Holds the captions used on printed reports (entries, start lists, results, club and event
 * summaries, club lists, entry cards, disqualifications), with Czech text as the default for every
 * one. XmlSerializer maps the class to a "Localization" root element. Code and Name are stored as
 * attributes and every other caption as a child element. Because the serializer runs the
 * parameterless constructor first, any element missing from a file keeps its initializer default.
 * Identity, hashing and equality depend only on Code, and ToString shows Name.
 */
using System.Xml.Serialization;

namespace DataModel.Localizations;

/// <summary>
/// The root element must be named "Localization" for a file to deserialize into this type; the
/// class name itself does not appear in the XML.
/// </summary>
[XmlRoot("Localization")]
public class PrintLocalization {
    /// <summary>
    /// Culture code that decides identity: GetHashCode and Equals use only this value, so two
    /// instances with the same Code count as equal even if all their captions differ.
    /// </summary>
    [XmlAttribute]
    public string Code { get; set; } = "cs-CZ";

    /// <summary>
    /// Human-readable name returned by ToString, so it is what appears wherever the object is shown
    /// as text.
    /// </summary>
    [XmlAttribute]
    public string Name { get; set; } = "Čeština";

    #region Entries

    /// <summary>
    /// Each [XmlElement] property is written as a child element named exactly like the property.
    /// Renaming a property means existing files no longer fill it, and it silently keeps its
    /// default text.
    /// </summary>
    [XmlElement]
    public string EntriesTitle { get; set; } = "Přihlášky";

    [XmlElement]
    public string StartListTitle { get; set; } = "Rozlosování";

    [XmlElement]
    public string ResultsTitle { get; set; } = "Výsledky";

    [XmlElement]
    public string EntriesName { get; set; } = "Jméno";

    [XmlElement]
    public string EntriesBirthYear { get; set; } = "RN";

    [XmlElement]
    public string EntriesEventName { get; set; } = "Disciplína";

    [XmlElement]
    public string EntriesTime { get; set; } = "Čas";

    [XmlElement]
    public string EntriesHeatLane { get; set; } = "R/D";

    [XmlElement]
    public string EntriesOutOfCompetition { get; set; } = "MS";

    [XmlElement]
    public string StartListLane { get; set; } = "Dr";

    [XmlElement]
    public string StartListLaneFull { get; set; } = "Dráha";

    [XmlElement]
    public string StartListName { get; set; } = "Jméno";

    [XmlElement]
    public string StartListBirthYear { get; set; } = "RN";

    [XmlElement]
    public string StartListTeam { get; set; } = "Klub";

    [XmlElement]
    public string StartListTime { get; set; } = "Čas";

    [XmlElement]
    public string StartListCategory { get; set; } = "Kategorie";

    [XmlElement]
    public string StartListRelayName { get; set; } = "Název štafety";

    /// <summary>
    /// The default starts with a space, so when it is appended directly after a name the two stay
    /// separated.
    /// </summary>
    [XmlElement]
    public string StartListOutOfCompetition { get; set; } = " (MS)";

    [XmlElement]
    public string StartListReserves { get; set; } = "Náhradníci";

    /// <summary>
    /// There are two connector variants, singular and multi, so the caller can pick the right one
    /// depending on the count being printed.
    /// </summary>
    [XmlElement]
    public string StartListHeatsConjuctionSingle { get; set; } = "ze";

    [XmlElement]
    public string StartListHeatsConjuctionMulti { get; set; } = "z";

    [XmlElement]
    public string ResultsName { get; set; } = "Jméno";

    [XmlElement]
    public string ResultsBirthYear { get; set; } = "RN";

    /// <summary>
    /// The default is shorter than the other category captions.
    /// </summary>
    [XmlElement]
    public string ResultsCategory { get; set; } = "Kateg";

    [XmlElement]
    public string ResultsTeam { get; set; } = "Klub";

    [XmlElement]
    public string ResultsTime { get; set; } = "Čas";

    [XmlElement]
    public string ResultsPoints { get; set; } = "Body";

    [XmlElement]
    public string ResultsHeatLane { get; set; } = "R/D";

    [XmlElement]
    public string ResultsGap { get; set; } = "Odstup";

    [XmlElement]
    public string ResultsOutOfCompetition { get; set; } = "MS";

    /// <summary>
    /// Masters and CMAS points get their own captions, separate from ResultsPoints, so each kind of
    /// score can be labelled independently.
    /// </summary>
    [XmlElement]
    public string ResultsMasterPoints { get; set; } = "Masters body";

    [XmlElement]
    public string ResultsFinSwimmingPoints { get; set; } = "CMAS body";

    #endregion

    #region EventNames

    [XmlElement]
    public string FreestyleShortName { get; set; } = "VZ";

    [XmlElement]
    public string BackstrokeShortName { get; set; } = "Z";

    [XmlElement]
    public string BreaststrokeShortName { get; set; } = "P";

    [XmlElement]
    public string ButterflyShortName { get; set; } = "M";

    [XmlElement]
    public string MedleyShortName { get; set; } = "PZ";

    [XmlElement]
    public string FreestyleName { get; set; } = "Volný způsob";

    [XmlElement]
    public string BackstrokeName { get; set; } = "Znak";

    [XmlElement]
    public string BreaststrokeName { get; set; } = "Prsa";

    [XmlElement]
    public string ButterflyName { get; set; } = "Motýlek";

    [XmlElement]
    public string MedleyName { get; set; } = "Polohový závod";

    #endregion

    #region Event, Heat

    [XmlElement]
    public string SeedingNormal { get; set; } = "Normální";

    [XmlElement]
    public string SeedingFina { get; set; } = "FINA";

    [XmlElement]
    public string SeedingOlympics { get; set; } = "Olympijské";

    [XmlElement]
    public string EventTypeHeat { get; set; } = "Rozplavby";

    [XmlElement]
    public string EventTypeSemifinal { get; set; } = "Semifinále";

    [XmlElement]
    public string EventTypeFinal { get; set; } = "Finále";

    /// <summary>
    /// This is a composite format string with one placeholder. For example,
    /// string.Format(DefaultHeatName, 3) gives "3. rozplavba". A translation must keep {0}, or the
    /// number is lost; an unmatched brace makes string.Format throw.
    /// </summary>
    [XmlElement]
    public string DefaultHeatName { get; set; } = "{0}. rozplavba";

    /// <summary>
    /// Same format rule as DefaultHeatName: {0} receives the number.
    /// </summary>
    [XmlElement]
    public string DefaultSemifinalName { get; set; } = "Semifinále {0}";

    [XmlElement]
    public string DefaultFinalName { get; set; } = "Finále {0}";

    [XmlElement]
    public string MenTitle { get; set; } = "Muži";

    [XmlElement]
    public string WomenTitle { get; set; } = "Ženy";

    [XmlElement]
    public string MixTitle { get; set; } = "Mix";

    #endregion

    #region ClubSummary

    /// <summary>
    /// The Sumary* element names in XML are exactly these property names, so translation files must
    /// use the same spelling.
    /// </summary>
    [XmlElement]
    public string SumaryTitle { get; set; } = "Seznam přihlášených a přijatých počtů závodníků a přihlášek";

    [XmlElement]
    public string SumaryTeamName { get; set; } = "Klub";

    [XmlElement]
    public string SumaryMen { get; set; } = "Muži";

    [XmlElement]
    public string SumaryWomen { get; set; } = "Ženy";

    [XmlElement]
    public string SumaryTotal { get; set; } = "Celkem";

    [XmlElement]
    public string SumaryEntryCompetitors { get; set; } = "Přihlášení závodníci";

    [XmlElement]
    public string SumaryEntries { get; set; } = "Přihlášené starty";

    [XmlElement]
    public string SumaryAcceptedCompetitors { get; set; } = "Přijatí závodníci";

    [XmlElement]
    public string SumaryAcceptedEntries { get; set; } = "Přijaté starty";

    [XmlElement]
    public string SumaryTeamFee { get; set; } = "Startovné";

    /// <summary>
    /// Only a text label printed next to fees; nothing here converts amounts.
    /// </summary>
    [XmlElement]
    public string SumaryCurrency { get; set; } = "Kč";

    #endregion

    #region EventSummary

    /// <summary>
    /// Schedule captions with a trailing colon and space are meant to have a value appended
    /// directly after them.
    /// </summary>
    [XmlElement]
    public string ScheduleSessionStart { get; set; } = "Začátek: ";

    [XmlElement]
    public string ScheduleWarmUp { get; set; } = "Rozplavání: ";

    [XmlElement]
    public string ScheduleDiscipline { get; set; } = "Disciplína";

    [XmlElement]
    public string ScheduleCategory { get; set; } = "Kategorie";

    [XmlElement]
    public string ScheduleEventType { get; set; } = "Typ";

    [XmlElement]
    public string ScheduleEventStartTime { get; set; } = "Začátek";

    [XmlElement]
    public string ScheduleHeatsCount { get; set; } = "Rozplaveb";

    [XmlElement]
    public string ScheduleSeedingType { get; set; } = "Rozlosování";

    [XmlElement]
    public string ScheduleReservesCount { get; set; } = "Náhradníků";

    #endregion

    #region ClubsList

    [XmlElement]
    public string ClubsListClubShortName { get; set; } = "Zkratka";

    [XmlElement]
    public string ClubsListClubName { get; set; } = "Jméno";

    [XmlElement]
    public string ClubsListCountry { get; set; } = "Stát";

    [XmlElement]
    public string ClubsListRegion { get; set; } = "Region";

    [XmlElement]
    public string ClubsListContactPerson { get; set; } = "Kontaktní osoba";

    [XmlElement]
    public string ClubsListAddress { get; set; } = "Adresa";

    [XmlElement]
    public string ClubsListPhone { get; set; } = "Telefon";

    [XmlElement]
    public string ClubsListEmail { get; set; } = "Email";

    [XmlElement]
    public string ClubsListWeb { get; set; } = "Web";

    #endregion

    #region EventEntries

    /// <summary>
    /// Like the other titles beginning with " - ", this is a suffix appended after other text, not
    /// a standalone heading.
    /// </summary>
    [XmlElement]
    public string EventEntriesTitle { get; set; } = " - Přihlášky";

    [XmlElement]
    public string EventEntriesPosition { get; set; } = "Poz";

    [XmlElement]
    public string EventEntriesName { get; set; } = "Jméno";

    [XmlElement]
    public string EventEntriesBirthYear { get; set; } = "RN";

    [XmlElement]
    public string EventEntriesCategory { get; set; } = "Kategorie";

    [XmlElement]
    public string EventEntriesTeam { get; set; } = "Klub";

    [XmlElement]
    public string EventEntriesTime { get; set; } = "Čas";

    [XmlElement]
    public string EventEntriesHeatLane { get; set; } = "R/D";

    [XmlElement]
    public string EventEntriesAccepted { get; set; } = "Přijatý";

    /// <summary>
    /// This has a leading space, like StartListOutOfCompetition, while EntriesOutOfCompetition and
    /// ResultsOutOfCompetition have none. Each table therefore keeps its own spacing.
    /// </summary>
    [XmlElement]
    public string EventEntriesOutOfCompetition { get; set; } = " MS";

    #endregion

    #region EntryCard

    [XmlElement]
    public string EntryCardHeat { get; set; } = "Rozplavba:";

    [XmlElement]
    public string EntryCardLane { get; set; } = "Dráha:";

    [XmlElement]
    public string EntryCardBirthYear { get; set; } = "Ročník:";

    [XmlElement]
    public string EntryCardTeam { get; set; } = "Klub:";

    [XmlElement]
    public string EntryCardEntryTime { get; set; } = "Přihlášený čas:";

    [XmlElement]
    public string EntryCardFinishTime { get; set; } = "Zaplavaný čas:";

    [XmlElement]
    public string EntryCardSign { get; set; } = "Podpis:";

    [XmlElement]
    public string EntryCardSplits { get; set; } = "Mezičasy";

    #endregion

    #region ClubResults

    [XmlElement]
    public string ClubResultsTitle { get; set; } = "Výsledky";

    [XmlElement]
    public string ClubResultsName { get; set; } = "Jméno";

    [XmlElement]
    public string ClubResultsBirthYear { get; set; } = "RN";

    [XmlElement]
    public string ClubResultsDiscipline { get; set; } = "Disciplína";

    [XmlElement]
    public string ClubResultsEntryTime { get; set; } = "Přihlášený čas";

    [XmlElement]
    public string ClubResultsHeatLane { get; set; } = "R/D";

    [XmlElement]
    public string ClubResultsFinalTime { get; set; } = "Výsledný čas";

    /// <summary>
    /// ClubResultsFinaPoints and ClubResultsMastersPoints share the same default text. They are
    /// separate elements so that a localization can tell them apart.
    /// </summary>
    [XmlElement]
    public string ClubResultsFinaPoints { get; set; } = "Body";

    [XmlElement]
    public string ClubResultsMastersPoints { get; set; } = "Body";

    [XmlElement]
    public string ClubResultsPosition { get; set; } = "Umístění";

    [XmlElement]
    public string ClubResultsImprovement { get; set; } = "Zlepšení";

    [XmlElement]
    public string ClubResultsOutOfCompetition { get; set; } = "MS";

    [XmlElement]
    public string ClubPointsResultsTeam { get; set; } = "Klub";

    [XmlElement]
    public string ClubPointsResultsTeamName { get; set; } = "Jméno klubu";

    [XmlElement]
    public string ClubPointsResultsPositionPoints { get; set; } = "Body za umístění";

    [XmlElement]
    public string ClubPointsResultsResultsCount { get; set; } = "Bodované starty";

    [XmlElement]
    public string ClubPointsResultsCompetitorsCount { get; set; } = "Počet závodníků";

    [XmlElement]
    public string ClubPointsResultsAgeAverage { get; set; } = "Věkový průměr";

    /// <summary>
    /// The default text differs from the property name. Only the property name determines the XML
    /// element name.
    /// </summary>
    [XmlElement]
    public string ClubPointsResultsFinaPoints { get; set; } = "Body Aqua";
    [XmlElement]
    public string ClubPointsResultsCmasPoints { get; set; } = "Body CMAS";

    #endregion

    #region Seedings

    [XmlElement]
    public string SeedingBlock { get; set; } = "Blok";

    #endregion

    #region Disqualifications

    /// <summary>
    /// This is a suffix with a leading separator, appended after other text.
    /// </summary>
    [XmlElement]
    public string DisqualificationsTitle { get; set; } = " - Diskvalifikace";

    [XmlElement]
    public string DisqualificationsEntryName { get; set; } = "Jméno";

    [XmlElement]
    public string DisqualificationsBirthYear { get; set; } = "RN";

    [XmlElement]
    public string DisqualificationsTeam { get; set; } = "Klub";

    [XmlElement]
    public string DisqualificationsHeatLane { get; set; } = "R/D";

    [XmlElement]
    public string DisqualificationsRule { get; set; } = "Kód";

    [XmlElement]
    public string DisqualificationsReason { get; set; } = "Důvod";

    /// <summary>
    /// It sits in the disqualifications region but is a separate title. It is also a suffix
    /// appended after other text.
    /// </summary>
    [XmlElement]
    public string LateEntriesTitle { get; set; } = " - Zařazení náhradníci";

    #endregion

    /// <summary>
    /// Returns Name, not Code, so lists and combo boxes show the readable name.
    /// </summary>
    public override string ToString() {
        return Name;
    }

    /// <summary>
    /// Hashes only Code. If Code is null, this throws a NullReferenceException. string.GetHashCode
    /// can differ between process runs in .NET, so the value should not be stored. Changing Code
    /// while the instance is a key in a hash-based collection makes it unfindable there.
    /// </summary>
    public override int GetHashCode() {
        return Code.GetHashCode();
    }

    /// <summary>
    /// Equality is decided by comparing hash codes: obj counts as equal when its GetHashCode
    /// matches the hash of this Code. A null obj makes the right side a null int?, so the
    /// comparison is false.
    /// </summary>
    public override bool Equals(object? obj) {
        return GetHashCode() == obj?.GetHashCode();
    }
}
