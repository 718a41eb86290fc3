/*
 * Declares version strings and asynchronous logging of info, warnings, and errors given as
 * exceptions or messages.
 */
namespace DataModel.Services
{
    public interface IServiceLogger
    {
        string ProductVersion { get; }
        string SystemVersion { get; }
        Task LogInfoAsync(string message);
        Task LogWarningAsync(string message);
        Task LogErrorAsync(Exception ex);
        Task LogErrorAsync(string message);
    }
}
