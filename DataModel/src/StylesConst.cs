namespace DataModel;

/// <summary>
/// Names of the built-in distance and stroke that a new event starts with.
/// </summary>
public static class StylesConst
{
    public const string DefaultDistance = "100";

    public const string DefaultStroke = "Volný způsob";
}
