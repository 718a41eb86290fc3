namespace DataModel;

/// <summary>
/// Severity of an import message; the values are the codes of LoadEntryLineResult.
/// </summary>
public enum MessageSeverityEnum
{
    Info = 1,
    Warning = 2,
    Error = 3
}
