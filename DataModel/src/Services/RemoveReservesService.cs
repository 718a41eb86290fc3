/*
 * Clears out competitors with too few accepted entries, then reports the counts through the dialog
 * service. FindCompetitors first collects them into a separate dictionary, so RemoveEntries can
 * change context.Competitors without enumerating it at the same time.
 */
namespace DataModel.Services
{
    using DataModel.Extensions;

    using SwimMeetManager.Core.Services;

    using System.Collections.Generic;
    using System.Linq;

    public class RemoveReservesService
    {
        #region Private fields

        private readonly DataContext context;
        private readonly IDialogService dialogService;

        #endregion

        #region Constructor

        public RemoveReservesService(DataContext context, IDialogService dialogService)
        {
            this.context = context;
            this.dialogService = dialogService;
        }

        #endregion

        /// <summary>
        /// There are three modes. With removeCompetitors, the competitor itself is deleted and its
        /// entries are counted. Otherwise each entry is deleted if removeEntries is set, or
        /// withdrawn if not, and the competitor is marked withdrawn.
        /// </summary>
        public void RemoveEntries(int entriesLimit, bool removeCompetitors, bool removeEntries)
        {
            int rmCompetitors = 0;
            int rmEntries = 0;

            var dict = this.FindCompetitors(entriesLimit);

            foreach (var kvp in dict)
            {
                Competitor competitor = kvp.Key;
                List<EntryIndividual> entries = kvp.Value;

                if (removeCompetitors)
                {
                    rmEntries += entries.Count;
                    this.context.Competitors.Remove(competitor);
                }
                else
                {
                    foreach (var entry in entries)
                    {
                        if (removeEntries)
                        {
                            this.context.IndividualEntries.Remove(entry);
                        }
                        else
                        {
                            entry.Withdraw();
                        }

                        rmEntries++;
                    }

                    competitor.Withdrawn = true;
                }

                rmCompetitors++;
            }

            this.dialogService.ShowInfo($"Celkový počet odhlášených závodníků je {rmCompetitors}.\r\nCelkový počet zrušených přihlášek je {rmEntries}.\r\n");
        }

        private Dictionary<Competitor, List<EntryIndividual>> FindCompetitors(int entriesLimit)
        {
            var result = new Dictionary<Competitor, List<EntryIndividual>>();

            foreach (var competitor in this.context.Competitors)
            {
                var entries = competitor.GetEntries();

                // The limit is strict and counts accepted entries only, but all of the
                // competitor's entries are returned. E.g. with limit 2, a competitor with one
                // accepted entry out of three is selected with all three. A limit of 0 or less
                // selects nobody.
                if (entries.Count(e => e.IsAccepted) < entriesLimit)
                {
                    result.Add(competitor, entries);
                }
            }

            return result;
        }
    }
}
