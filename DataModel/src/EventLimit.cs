/*
 * Immutable value describing an event's entry limit: a limit type, a decimal value and a final-A
 * flag. ToFloat returns the value unchanged, and ToInt32 truncates it toward zero, so 12.7 gives
 * 12.
 */
namespace DataModel;

/// <summary>
/// Equality compares limit type, limit value and the final-A flag.
/// </summary>
public struct EventLimit
{
    public EventLimit(LimitType limitType, decimal limitValue, bool onlyFinalA)
    {
        this.LimitType   = limitType;
        this.LimitValue = limitValue;
        this.OnlyFinalA = onlyFinalA;
    }

    public LimitType LimitType { get; }

    public decimal LimitValue { get; }

    public bool OnlyFinalA { get; }
    
    public decimal ToFloat() => LimitValue;

    public float ToInt32() => (int)LimitValue;

    public override int GetHashCode() => LimitType.GetHashCode() + LimitValue.GetHashCode() + OnlyFinalA.GetHashCode();

    public override bool Equals(object obj) => obj is EventLimit other && LimitType == other.LimitType && LimitValue == other.LimitValue && OnlyFinalA == other.OnlyFinalA;
}
