namespace DataModel;

/// <summary>
/// One message of an import: its severity code (1 info, 2 warning, 3 error), the line of the file
/// it concerns, if any, and what happened to it.
/// </summary>
public class LoadEntryLineResult
{
    public LoadEntryLineResult(int code, string? line, string description)
    {
        this.Code = code;
        this.Line = line;
        this.Description = description;
    }

    public LoadEntryLineResult(MessageSeverityEnum severity, string? line, string description)
        : this((int)severity, line, description)
    {
    }

    public int Code { get; }

    public string? Line { get; }

    public string Description { get; }
}
