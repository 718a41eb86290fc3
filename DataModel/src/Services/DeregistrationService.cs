/*
 * Applies a parsed list of deregistrations to the competitors and individual entries held in
 * DataContext, recording every outcome in the result's Messages list instead of throwing.
 * Deregistrate groups lines by competitor registration ID, finds the competitor once per group,
 * and hands the group to DeregistrateEntries. That method resolves each line's event number to
 * events and withdraws the matching entry through DeregistrateFromEvent. CheckEventName compares
 * the name given in the file against the event's distance and stroke but only produces warnings.
 * Failures are caught per group and per line, so one bad line does not stop the rest of the
 * import.
 */
namespace DataModel.Services
{
    using DataModel.Extensions;
    using DataModel.Stream;

    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;

    public class DeregistrationService
    {
        #region Private fields

        private readonly DataContext context;

        #endregion

        #region Constructor

        public DeregistrationService(DataContext context)
        {
            this.context = context;
        }

        #endregion

        public void Deregistrate(LoadDeregistrationResult deregistrationsList)
        {
            var deregistrations = deregistrationsList.Deregistrations;
            var log = deregistrationsList.Messages;

            // A differing competition ID only adds a warning; processing continues with the loaded
            // data anyway.
            if (!String.Equals(deregistrationsList.OnlineId, this.context.Competition.OnlineId))
            {
                log.Add(new LoadEntryLineResult(MessageSeverityEnum.Warning, null, $"ID závodu {deregistrationsList.OnlineId} z odhlášek nesedí s ID závodu v programu"));
            }

            // Grouping means each competitor is looked up once; e.g. three lines with the same
            // registration ID lead to a single FindCompetitor call and three withdrawals.
            foreach (var group in deregistrations.GroupBy(x => x.CompetitorRegistrationId))
            {
                try
                {
                    string currentRegistrationId = group.Key;
                    var items = group.ToList();
                    // Only the first line of the group identifies the competitor, so name or club
                    // differences in later lines of the group are not checked.
                    var item  = items.First();

                    Competitor competitor = this.FindCompetitor(item);

                    if (competitor == null)
                    {
                        log.Add(new LoadEntryLineResult(MessageSeverityEnum.Error, item.OriginalLine, $"Závodník {item.FirstName} {item.LastName} ({item.ClubShortName}) s ID {item.CompetitorRegistrationId} nenalezen"));
                        continue;
                    }

                    this.DeregistrateEntries(competitor, items, log);
                }
                catch (Exception ex)
                {
                    log.Add(new LoadEntryLineResult(MessageSeverityEnum.Error, null, ex.Message));
                }
            }
        }

        private void DeregistrateEntries(Competitor competitor, List<DeregistrationItem> entries, List<LoadEntryLineResult> log)
        {
            foreach (var item in entries)
            {
                try
                {
                    // Several events can share one number, and each of them is processed for this
                    // line.
                    var events = this.FindEvents(item.EventNumber);

                    if (events.Count == 0)
                    {
                        log.Add(new LoadEntryLineResult(MessageSeverityEnum.Error, item.OriginalLine, $"Disciplína s číslem {item.EventNumber} ({item.EventName}) nenalezena"));
                        continue;
                    }

                    events.ForEach(x => this.DeregistrateFromEvent(x, competitor, item, log));

                    // Withdraw competitor if withdraw all entries
                    if (competitor.GetEntries().All(x => x.Withdrawn))
                    {
                        // All is true on an empty entry list, so a competitor with no entries at
                        // all is also marked withdrawn here.
                        competitor.Withdrawn = true;
                    }
                }
                catch (Exception)
                {
                    log.Add(new LoadEntryLineResult(MessageSeverityEnum.Error, item.OriginalLine, $"Chyba při odhlašování závodníka {item.FirstName} {item.LastName} ({item.ClubShortName}) s ID {item.CompetitorRegistrationId} z disciplíny {item.EventNumber} ({item.EventName})"));
                }
            }
        }

        private void DeregistrateFromEvent(Event evt, Competitor competitor, DeregistrationItem deregistration, List<LoadEntryLineResult> log)
        {
            // A name mismatch is logged as a warning only; the entry is still withdrawn below.
            if (!this.CheckEventName(evt, deregistration.EventName, out string error))
            {
                log.Add(new LoadEntryLineResult(MessageSeverityEnum.Warning, deregistration.OriginalLine, error));
            }

            // Only the competitor's first entry for this event is withdrawn.
            EntryIndividual entry = competitor.GetEntries().FirstOrDefault(x => x.Event == evt);

            if (entry == null)
            {
                log.Add(new LoadEntryLineResult(MessageSeverityEnum.Error, deregistration.OriginalLine, $"Závodník {deregistration.FirstName} {deregistration.LastName} ({deregistration.ClubShortName}) s ID {deregistration.CompetitorRegistrationId} nemá přihlášenou disciplínu {evt.EventNumber}"));
                return;
            }

            entry.Withdraw();
            log.Add(new LoadEntryLineResult(MessageSeverityEnum.Info, deregistration.OriginalLine, $"Závodník {deregistration.FirstName} {deregistration.LastName} ({deregistration.ClubShortName}) s ID {deregistration.CompetitorRegistrationId} byl odhlášen z disciplíny {evt.EventNumber} ({deregistration.EventName})"));
        }

        private Competitor FindCompetitor(DeregistrationItem item)
        {

            // A competitor matches either on an identical registration ID or on birth year, gender
            // and case-insensitive first name, last name and club short name. The first competitor
            // in context order that passes either test is returned, so an ID match later in the
            // list can lose to an earlier name match.
            Func<Competitor, bool> matchRegistrationFunc = (Competitor x) => String.Equals(x.RegistrationId, item.CompetitorRegistrationId);
            Func<Competitor, bool> matchNameFunc = (Competitor x) => x.BirthYear == item.BirthYear
                                                                  && x.Gender == item.Gender
                                                                  && String.Equals(x.LastName, item.LastName, StringComparison.OrdinalIgnoreCase)
                                                                  && String.Equals(x.FirstName, item.FirstName, StringComparison.OrdinalIgnoreCase)
                                                                  && String.Equals(x.Club.ShortName, item.ClubShortName, StringComparison.OrdinalIgnoreCase);

            return this.context.Competitors.FirstOrDefault(x => matchRegistrationFunc(x) || matchNameFunc(x));
        }

        private List<Event> FindEvents(int eventNumber)
        {
            return this.context.Events.Where(x => x.EventNumber == eventNumber).ToList();
        }

        private bool CheckEventName(Event evt, string eventName, out string error)
        {
            // The name must be digits, one space and one ASCII letter, e.g. "100 X". Group 1 gives
            // distance 100 and group 2 the letter X; these are compared with Distance.Length and,
            // ignoring case, with Stroke.CstvShortName.
            Regex regexName = new Regex(@"^(\d*) ([a-zA-Z])$", RegexOptions.Compiled);
            var match = regexName.Match(eventName);

            if (!match.Success)
            {
                error = $"Název disciplíny {eventName} ({evt.EventNumber}) není validní";
                return false;
            }

            int distance = Convert.ToInt32(match.Groups[1].Value);
            string stroke = match.Groups[2].Value;

            if (evt.Distance.Length != distance || !String.Equals(evt.Stroke.CstvShortName, stroke, StringComparison.OrdinalIgnoreCase))
            {
                error = $"Název disciplíny {evt.EventNumber} nesedí s názvem {eventName}";
                return false;
            }

            error = null;
            return true;
        }
    }
}
