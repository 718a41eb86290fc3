using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace SwimMeetManager.Views.Wpf.Services.Export
{
    /// <summary>
    /// Exports the results of the given clubs as text, to a file or to the results web service.
    /// </summary>
    public interface ITextResultsExportService
    {
        Task ExportToTextFile(List<long> clubIds, Encoding encoding);

        Task<bool> ExportToIS(List<long> clubIds, string competitionId, string token, Encoding encoding);

        Task TestConnection(string competitionId, string token);
    }
}
