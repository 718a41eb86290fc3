/*
 * Holds a club's names, contact details, country, region and entry fee, with an Order for sorting
 * and a display name that does not repeat equal names.
 */
using System.Diagnostics.CodeAnalysis;

namespace DataModel;

public class Club : IdentityBase, IOrderedObject
{
    public const string DefaultCountry = "CZE";
    public int Order { get; set; }
    public string ShortName { get; set; }
    public string Name { get; set; }
    /// <summary>
    /// FullName prints only ShortName when it equals Name, otherwise "ShortName - Name", e.g. "ABC
    /// - Aqua Club".
    /// </summary>
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public string FullName => string.Format(this.ShortName == this.Name ? "{0}" : "{0} - {1}", this.ShortName, this.Name);
    public string Address { get; set; }
    public string Phone { get; set; }
    public string Email { get; set; }
    public string WebUrl { get; set; }
    public string Contact { get; set; }
    public string Country { get; set; }
    public string Region { get; set; }
    public int EntryFee { get; set; }
    public int WebId { get; set; }
    public bool PriorityEntries { get; set; }

    /// <summary>
    /// Marked obsolete, so every use of SwimStatId draws a compiler warning.
    /// </summary>
    [System.Obsolete("Přidat serializaci")]
    public int SwimStatId { get; set; }

    /// <summary>
    /// Internal overload that also sets Id; both constructors leave Country, Region, EntryFee and
    /// the other settings at their defaults.
    /// </summary>
    internal Club(long id, string shortName, string name, string address, string phone, string email, string webUrl) : this(shortName, name, address, phone, email, webUrl)
    {
        this.Id = id;
    }

    public Club(string shortName, string name, string address, string phone, string email, string webUrl)
    {
        this.ShortName = shortName;
        this.Name = name;
        this.Address = address;
        this.Phone = phone;
        this.Email = email;
        this.WebUrl = webUrl;
    }

    public Club() { }

    public override string ToString()
    {
        return this.Name;
    }
}
