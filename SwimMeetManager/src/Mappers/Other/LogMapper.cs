/*
 * Turns load-entry results into log rows on a LogViewModel, labelling each row by its severity
 * code.
 */
using DataModel;
using SwimMeetManager.Views.Wpf.ViewModels.Other;

namespace SwimMeetManager.Mappers.Other
{
    public class LogMapper
    {
        public void MapToViewModel(LogViewModel viewModel, List<LoadEntryLineResult> logs)
        {
            // The message is shown only when something was logged, and an empty list gets a single
            // Info row saying nothing was loaded.
            viewModel.ShowMessage = logs.Count > 0;
            if (logs.Count == 0)
            {
                viewModel.Items.Add(new LogItemViewModel(GetDescriptionByLevel((int)MessageSeverityEnum.Info), "Žádné záznamy nenačteny", ""));
            }

            foreach (var log in logs)
            {
                // A null description or line becomes an empty string, so every row has text in
                // each column.
                var item = new LogItemViewModel(
                    GetDescriptionByLevel(log.Code),
                    log.Description ?? string.Empty,
                    log.Line ?? string.Empty);
                viewModel.Items.Add(item);
            }
        }

        internal static string GetDescriptionByLevel(int code)
        {
            switch (code)
            {
                case (int)MessageSeverityEnum.Info:
                    return "Info";
                case (int)MessageSeverityEnum.Warning:
                    return "Varování";
                case (int)MessageSeverityEnum.Error:
                    return "Chyba";
                // Codes outside the three known severities get a generic label instead of failing.
                default:
                    return "Jiný";
            }
        }
    }
}
