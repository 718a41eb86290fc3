/*
 * Base entity with a long Id that drives its hash code, text and equality: two objects are equal
 * when their hash codes match.
 */
namespace DataModel;

public abstract class IdentityBase : IIdentity
{
    public long Id { get; set; }

    public override int GetHashCode()
    {
        return this.Id.GetHashCode();
    }

    public override bool Equals(object obj)
    {
        return obj?.GetHashCode() == this.GetHashCode();
    }

    public override string ToString()
    {
        return this.Id.ToString();
    }
}
