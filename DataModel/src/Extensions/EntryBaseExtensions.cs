/*
 * Resets an entry's flags: one method clears its withdrawal, the other clears both its
 * qualification and its advance to the next round.
 */
namespace DataModel.Extensions;

public static class EntryBaseExtensions
{
    public static void CancelWithdrawEntry(this EntryBase entry)
    {
        entry.Withdrawn = false;
    }

    public static void CancelEntryQualified(this EntryBase entry)
    {
        entry.Qualified = false;
        entry.GoToNexRound = false;
    }
}
