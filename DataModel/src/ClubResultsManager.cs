/*
 * Builds per-club result sheets and recalculates event positions. GetResults lists the club's
 * competitors alphabetically, each with their finished individual entries in programme order, and
 * then the club's finished relays. Each EntryResult copies the entry's stored Position.
 * SetPositions recalculates positions for every event in the context using the chosen grouping.
 */
using System.Collections.Generic;
using System.Linq;
using DataModel.Extensions;

namespace DataModel;

    public class ClubResultsManager
    {
        private readonly DataContext context;

        public ClubResultsManager(DataContext context) 
        {
            this.context = context;
        }

        public ClubResults GetResults(Club club)
        {
            var result = new ClubResults(club);

            // Competitors are matched to the club by Id, not by reference, and listed by FullName.
            foreach (var competitor in context.Competitors.Where(c => c.Club.Id == club.Id).OrderBy(c => c.FullName))
            {
                CompetitorResults competitorResult = new CompetitorResults(competitor);
                
                // Only finished entries are kept, ordered by session order and then by event order
                // within the session.
                var entries = context.IndividualEntries.Where(en => en.Competitor.Id == competitor.Id && en.HasFinished)
                        .OrderBy(en => en.Event.Session.Order)
                        .ThenBy(en => en.Event.Order);
                
                competitorResult.Results.AddRange(entries.Select(en => new EntryResult(en, en.Position)));
                
                // Competitors with no finished entry are left off the sheet.
                if (competitorResult.Results.Count > 0)
                {
                    result.CompetitorResults.Add(competitorResult);
                }
            }

            // Relays are ordered by event order alone, without the session order used for
            // individual entries.
            foreach (var relayEntry in context.RelayEntries.Where(r => r.Club.Id == club.Id && r.HasFinished).OrderBy(r => r.Event.Order))
            {
                result.RelayResults.Add(new EntryResult(relayEntry, relayEntry.Position));
            }

            return result;
        }

        /// <summary>
        /// Total ranks each event as a whole. ByCategory ranks events without categories as a whole
        /// and every other event separately per category, even when there is only one. ByYear ranks
        /// per competitor birth year. Any other value changes nothing.
        /// </summary>
        public void SetPositions(FinalPosition positionType)
        {
            switch (positionType)
            {
                case FinalPosition.Total:
                    foreach (var ev in context.Events)
                    {
                        var results = ev.GetResults(context.Competition.CompetitionType);
                        ev.SetPositionsByFinalTime(results);
                    }
                    break;

                case FinalPosition.ByCategory:
                    foreach (var ev in context.Events)
                    {
                        if (ev.Categories.Length == 0)
                        {
                            var results = ev.GetResults(context.Competition.CompetitionType);
                            ev.SetPositionsByFinalTime(results);
                        }

                        foreach (var category in ev.Categories)
                        {
                            var results = ev.GetResultsByCategory(new[] { category });
                            ev.SetPositionsByFinalTime(results);
                        }
                    }
                    break;

                case FinalPosition.ByYear:
                    foreach (var ev in context.Events)
                    {
                        foreach (var year in ev.CompetitorsBirthYears())
                        {
                            // Null is passed as the first argument, so only the birth year narrows
                            // the results.
                            var results = ev.GetResultsByYear(null, year);
                            ev.SetPositionsByFinalTime(results);
                        }
                    }
                    break;
            }
        }
    }
