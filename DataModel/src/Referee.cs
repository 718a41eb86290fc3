/*
 * A referee made of four optional text fields. Every constructor funnels into the internal one,
 * and the public ones pass Id 0. IsEmpty is true only when all four fields are null, so empty
 * strings count as filled. ToString joins the fields with tabs.
 */
namespace DataModel;

public class Referee : IdentityBase
{
    public string Function { get; set; }

    public string Name { get; set; }

    public string Qualification { get; set; }

    public string Club { get; set; }

    public bool IsEmpty => this.Function == null && this.Name == null && this.Qualification == null && this.Club == null;

    public Referee()
        : this(0, null, null, null, null)
    {
    }

    public Referee(string function, string name, string qualification, string club)
        : this(0, function, name, qualification, club)
    {
    }

    internal Referee(long id, string function, string name, string qualification, string club)
    {
        this.Id = id;
        this.Function = function;
        this.Name = name;
        this.Qualification = qualification;
        this.Club = club;
    }

    public override string ToString() => $"{Function}\t{Name}\t{Qualification}\t{Club}";
}
