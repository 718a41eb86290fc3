/*
 * Pairs a message with a severity; the static helpers build one item for each severity, and
 * ToString gives the severity, a tab, then the message.
 */
namespace DataModel.Lenex;

public class LogItem(string message, Severity severity)
{
	public string Message { get; set; } = message;
	public Severity Severity { get; set; } = severity;

	public static LogItem Info(string message) => new(message, Severity.Info);
	public static LogItem Warning(string message) => new(message, Severity.Warning);
	public static LogItem Error(string message) => new(message, Severity.Error);

	public override string ToString() => $"{Severity}\t{Message}";
}
