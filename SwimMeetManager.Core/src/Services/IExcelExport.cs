/*
 * Contract for a cancellable asynchronous Excel export that reports ExportProgress values while it
 * runs.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using SwimMeetManager.Core.Models.Export;

namespace SwimMeetManager.Core.Services {
    public interface IExcelExport {
        Task ExportAsync(CancellationToken token, IProgress<ExportProgress> progress);
    }
}
