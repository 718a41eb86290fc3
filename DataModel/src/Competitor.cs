using System;

namespace DataModel;

/// <summary>
/// Závodník
/// </summary>
public class Competitor : IdentityBase, IOrderedObject
{
    /// <summary>
    /// Pořadí závodníka v exportu
    /// </summary>
    public int Order { get; set; }

    /// <summary>
    /// Jméno závodníka
    /// </summary>
    public string FirstName { get; set; }

    /// <summary>
    /// Příjmení závodníka
    /// </summary>
    public string LastName { get; set; }

    /// <summary>
    /// Celé jméno závodníka
    /// </summary>
    public string FullName
    {
        // Formats as "LASTNAME Middle First". A missing first or last name becomes empty instead
        // of throwing. A middle name is inserted with a trailing space only when present.
        get
        {
            string firstName = FirstName ?? string.Empty;
            string lastName = LastName ?? string.Empty;
            var middleName = string.IsNullOrEmpty(MiddleName) ? string.Empty : MiddleName + " ";
            return string.Format("{0} {1}{2}", lastName.ToUpper(), middleName, firstName);
        }
    }

    /// <summary>
    /// Druhé jméno závodníka
    /// </summary>
    public string MiddleName { get; set; }
        
    /// <summary>
    /// Pohlaví závodníka
    /// </summary>
    public Gender Gender { get; set; }
        
    /// <summary>
    /// Ročník
    /// </summary>
    public int BirthYear { get; set; }

    /// <summary>
    /// Registrační číslo závodníka
    /// </summary>
    public string RegistrationId { get; set; }

    /// <summary>
    /// Věk závodníka
    /// </summary>
    public int Age
    {
        // Counts only calendar years: it is the age reached during the current year, not the exact
        // age today, and it changes when the system date crosses into a new year.
        get
        {
            return DateTime.Today.Year - BirthYear;
        }
    }

    /// <summary>
    /// Indikuje stav odhlášeni závodu.
    /// </summary>
    public bool Withdrawn { get; set; }
        
    /// <summary>
    /// Oddíl závodníka
    /// </summary>
    public Club Club { get; set; }

    /// <summary>
    /// Not serialized yet, so the value does not survive saving.
    /// </summary>
    [Obsolete("Přidat serializaci")]
    public int SwimStatId { get; set; }

    /// <summary>
    /// Used when loading stored data, to keep the existing Id. The public constructor leaves Id at
    /// its default.
    /// </summary>
    internal Competitor(long competitorId, string firstName, string lastName, string middleName, Gender gender, int birthYear, string registrationId) : this(firstName, lastName, middleName, gender, birthYear, registrationId)
    {
        Id = competitorId;
    }

    public Competitor(string firstName, string lastName, string middleName, Gender gender, int birthYear, string registrationId)
    {
        FirstName = firstName;
        LastName = lastName;
        MiddleName = middleName;
        Gender = gender;
        BirthYear = birthYear;
        RegistrationId = registrationId;
    }

    public Competitor()
    {

    }

    public override string ToString()
    {
        return FullName;
    }
}
