/*
 * A license holder's contact data with a validity window. IsValid compares against today and
 * includes both end days, so a license valid from today to today counts as valid.
 */
using System;

namespace DataModel;

[Serializable]
public class License
{
    public string Name { get; set; }

    public DateTime ValidSince { get; set; }

    public DateTime ValidTo { get; set; }

    public string Email { get; set; }

    public string Phone { get; set; }

    public bool IsValid => this.ValidSince <= DateTime.Today && this.ValidTo >= DateTime.Today;

    public License()
    {
    }

    public License(string name, string email, string phone, DateTime validSince, DateTime validTo)
    {
        this.Name = name;
        this.Email = email;
        this.Phone = phone;
        this.ValidSince = validSince;
        this.ValidTo = validTo;
    }
}
