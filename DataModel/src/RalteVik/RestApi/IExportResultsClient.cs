/*
 * Declares an asynchronous client that reads a competition's last update time and exports results
 * text.
 */
using System.Text;
namespace RalteVik.RestApi
{
    public interface IExportResultsClient
    {
        /// <summary>
        /// The returned date is nullable.
        /// </summary>
        Task<DateTime?> GetLastUpdate(string competitionId, string token);
        Task ExportResults(string results, string competitionId, string token, Encoding encoding);
    }
}
