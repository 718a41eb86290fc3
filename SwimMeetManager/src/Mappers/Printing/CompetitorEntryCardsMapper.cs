/*
 * Builds the entry-card print view model either for one competitor or starting from a single
 * entry. Both public methods reset the print layout, add accepted entries through MapEntryItem,
 * and differ only in which items end up checked.
 */
using DataModel.Extensions;
using SwimMeetManager.Views.Wpf.Enums;
using SwimMeetManager.Views.Wpf.ViewModels;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;
using DataModel;

namespace SwimMeetManager.Mappers.Printing;

public class CompetitorEntryCardsMapper
{
    public void MapFromCompetitor(CompetitorEntryCardsViewModel model, Competitor competitor)
    {
        model.PrintBounds = true;
        model.Columns = ColumnsType.OneColumn;
        model.CompetitorName = competitor.FullName;

        // Only accepted entries are listed, and each one starts checked because SelectAll is set
        // afterwards.
        foreach (var entry in competitor.GetEntries().Where(x => x.IsAccepted))
        {
            var entryItem = MapEntryItem(entry);
            model.Entries.Add(entryItem);
        }
        
        model.SelectAll = true;
    }

    public void MapFromEntry(CompetitorEntryCardsViewModel model, EntryBase entry)
    {
        model.PrintBounds = true;
        model.Columns = ColumnsType.OneColumn;
        model.CompetitorName = entry.EntryName;

        if (entry is EntryIndividual entryIndividual)
        {
            foreach (var entryItem in entryIndividual.Competitor.GetEntries().Where(x => x.IsAccepted).Select(MapEntryItem))
            {
                // All of the competitor's accepted entries are offered, but only the entry the
                // card was opened from is checked. For example, if the entry Id is 12, only the
                // item with EntryId 12 is checked.
                entryItem.IsChecked = entryItem.EntryId == entryIndividual.Id;
                model.Entries.Add(entryItem);
            }
        }
        else if (entry is EntryRelay entryRelay)
        {
            // A relay produces exactly one item, which is always checked, and the model is flagged
            // as a relay.
            var entryItem = MapEntryItem(entryRelay);
            entryItem.IsChecked = true;
            model.Entries.Add(entryItem);
            model.IsRelay = true;
        }
    }

    private CompetitorEntryCardsViewModel.EntryItemViewModel MapEntryItem(EntryBase entry)
    {
        // The last argument folds session order and event order into one number. Session 2 with
        // event order 5 gives 2000005, so events of a later session rank higher as long as event
        // order stays below 1000000.
        return new CompetitorEntryCardsViewModel.EntryItemViewModel(entry.Id,
            entry.Event.EventNumber, entry.Event.Name, (Views.Wpf.Enums.Gender)entry.Event.Gender,
            entry.Event.Session.Order * 1000000 + entry.Event.Order);
    }
}
