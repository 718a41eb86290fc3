/*
 * Prepares the event-results print dialog by copying the print options from a previous view model,
 * or from built-in defaults when there is none, onto the target. BaseMapper then refills the
 * target's session list and its list of finished events. Finally, it selects the requested session
 * if it is among the loaded sessions.
 */
using SwimMeetManager.Views.Wpf.ViewModels.Printing;
using SwimMeetManager.Views.Wpf.Enums;
using SwimMeetManager.Mappers.Other;
using DataModel;

namespace SwimMeetManager.Mappers.Printing;

public class PrintEventResultsMapper
{
    public void Map(EventResultsViewModel? source, EventResultsViewModel target, long? selectedSessionId)
    {
        // A null source means there are no saved options, so the defaults from GetDefaultViewModel
        // are copied instead.
        source ??= GetDefaultViewModel();
        
        target.PrintFinaPoints = source.PrintFinaPoints;
        target.PrintDelay = source.PrintDelay;
        target.PrintBirthYear = source.PrintBirthYear;
        target.PrintHeat = source.PrintHeat;
        target.PrintCategory = source.PrintCategory;
        target.PrintDisqualificationReason = source.PrintDisqualificationReason;
        target.PrintRecords = source.PrintRecords;
        target.PrintSplits = source.PrintSplits;
        target.SeparatePages = source.SeparatePages;
        target.Settings = source.Settings;
        target.PrintSplitPosition = source.PrintSplitPosition;
        target.PrintPositionPoints = source.PrintPositionPoints;
        target.PrintMastersPoints = source.PrintMastersPoints;
        target.PrintResultClass = source.PrintResultClass;
        target.ResultsGrouping = source.ResultsGrouping;
        target.SplitsDistance = source.SplitsDistance;
        var mapper = new BaseMapper();

        mapper.InitSessions(target.Sessions, true);
        // Only events whose status is Finished are loaded into the event list.
        mapper.InitEvents(target.Events, new[] { EventStatus.Finished });
        
        // SelectedSession is only replaced when a matching session is found. Otherwise, the target
        // keeps whatever selection it already had.
        var selSession = mapper.GetSelectedSession(target.Sessions, selectedSessionId);
        if (selSession is not null)
        {
            target.SelectedSession = selSession;
        }
    }

    /// <summary>
    /// The defaults enable almost every print column and select all events, grouped by section.
    /// PrintPositionPoints, PrintMastersPoints and PrintResultClass are not set here, so they keep
    /// their type defaults. SplitsDistance is set to 0.
    /// </summary>
    public EventResultsViewModel GetDefaultViewModel() => new()
    {
        Settings = PrintSettingType.AllEvents,
        PrintHeat = true,
        PrintCategory = true,
        PrintDelay = true,
        PrintFinaPoints = true,
        PrintBirthYear = true,
        PrintRecords = true,
        SeparatePages = true,
        PrintSplitPosition = true,
        PrintSplits = true,
        PrintDisqualificationReason = true,
        ResultsGrouping = ResultsGrouping.Section,
        SplitsDistance = 0
    };
}
