/*
 * Connects live timing messages to the competition data in the shared DataContext. GetHeat finds a
 * heat by event and heat number and maps it into a display Heat with one result row per entry.
 * UpdateEntry finds the accepted entry that matches a message's event, heat and lane, then sets or
 * clears a time on it and raises ResultReceived. Individual entries are searched before relay
 * entries. Lane range and pool length come straight from the competition settings.
 */
using DataModel;
using DataModel.Extensions;
using Microsoft.Extensions.DependencyInjection;
using SwimMeetManager.Core;
using SwimMeetManager.Views.Wpf.Models;
using SwimMeetManager.Views.Wpf.Services;
using SwimMeetManager.Views.Wpf.ViewModels.OnlineResults;
using System;
using System.Collections.Generic;
using System.Linq;
using Heat = SwimMeetManager.Views.Wpf.ViewModels.OnlineResults.Heat;

namespace SwimMeetManager.Services
{
    public class OnlineResultsHeatService(DataContext context) : IHeatService
    {
        /// <summary>
        /// Raised for every message that matches an entry, even if its kind of time matched no
        /// branch and nothing changed.
        /// </summary>
        public event EventHandler<EventArgs<EntryBase>>? ResultReceived;

        private readonly DataContext context = context;

        public int FirstLane => context.Competition.FirstLine;
      
        public int LastLane => context.Competition.LastLine;

        public int PoolLength => context.Competition.PoolLength;

        public Heat GetHeat(int eventNumber, int heatNumber)
        {
            // When no heat matches, the result is null, and MapFromHeat turns that into a
            // placeholder heat instead of failing.
            var heat = context.Heats.FirstOrDefault(x => x.Event.EventNumber == eventNumber && x.HeatNumber == heatNumber);
            return MapFromHeat(heat);
        }

        public void UpdateEntry(OnlineResultMessage message, int currentDistance)
        {
            var entry = FindEntry(message);
            // A message for a lane with no accepted entry is dropped without raising
            // ResultReceived.
            if (entry == null)
            {
                return;
            }

            // Deletion is checked before the kind of time, so a deleted split is removed rather
            // than stored again.
            if (message.TimeType.IsDeletedTime)
            {
                DeleteTime(message, entry, currentDistance);
            }
            else if (message.KindOfTime.IsSplitTime)
            {
                SetSplitTime(message, entry, currentDistance);
            }
            else if (message.KindOfTime.IsFinish)
            {
                SetFinalTime(message, entry);
            }
            else if (message.KindOfTime.IsReactionTime)
            {
                SetReactionTime(message, entry);
            }

            ResultReceived?.Invoke(this, new(entry));
        }

        private Heat MapFromHeat(DataModel.Heat? heat)
        {
            if (heat == null)
            {
                // The placeholder has zero ids and numbers and fixed labels, so the view still
                // gets a usable heat.
                return new(0, 0, 0, 0, "Neznámá disciplína", "Neznámá rozplavba", 0);
            }
            // For example, event 5 named "100 m freestyle" gives "5) 100 m freestyle".
            var eventDescription = $"{heat.Event.EventNumber}) {heat.Event.Name}";
            var intermediateDistance = heat.Event.GetSplitLength();
            var result = new Heat(heat.Event.Id, heat.Id, heat.Event.EventNumber, heat.HeatNumber, eventDescription, heat.Name, intermediateDistance);
            foreach (var entry in heat.GetEntries())
            {
                // Relay entries have no single competitor, so their birth year stays empty.
                var birthYear = "";
                if (entry is DataModel.EntryIndividual individual)
                {
                    birthYear = individual.Competitor.BirthYear.ToString();
                }

                result.Results.Add(new(entry.Id)
                {
                    BirthYear = birthYear,
                    Club = entry.Club.ShortName,
                    Lane = entry.LineNumber,
                    Name = entry.EntryName,
                });
            }

            return result;
        }

        private void DeleteTime(OnlineResultMessage message, EntryBase entry, int currentDistance)
        {
            if (message.KindOfTime.IsSplitTime)
            {
                // Builds a split from the current distance and the message time, then removes that
                // split from the entry's list.
                entry.SplitTimes.Remove(new DataModel.Split(currentDistance, new DataModel.TimePeriod(message.TimeSpan)));
            }
            else if (message.KindOfTime.IsFinish)
            {
                // The default TimePeriod stands for a final time that has not been set.
                entry.FinalTime = default(DataModel.TimePeriod);
            }
            else if (message.KindOfTime.IsReactionTime)
            {
                // The reaction time is stored as text, so clearing it means setting an empty
                // string.
                entry.ReactionTime = "";
            }
        }

        private void SetSplitTime(OnlineResultMessage message, EntryBase entry, int currentDistance)
        {
            // Splits at or past the event length are ignored. In a 100 m event, a split at 50 is
            // stored, but one at 100 is skipped because the finish is kept in FinalTime.
            if (currentDistance < entry.Event.Distance.Length)
            {
                entry.SplitTimes.AddOrReplace(new DataModel.Split(currentDistance, new DataModel.TimePeriod(message.TimeSpan)));
            }
        }

        private void SetFinalTime(OnlineResultMessage message, EntryBase entry)
        {
            entry.FinalTime = new DataModel.TimePeriod(message.TimeSpan);
        }

        private void SetReactionTime(OnlineResultMessage message, EntryBase entry)
        {
            // Stores the message's raw Time text rather than its TimeSpan.
            entry.ReactionTime = message.Time;
        }

        private DataModel.EntryBase? FindEntry(OnlineResultMessage message)
        {
            var result = FindIndividual(message);
            // The relay entries are searched only when no individual entry matches.
            result ??= FindRelay(message);
            return result;
        }

        private DataModel.EntryBase? FindIndividual(OnlineResultMessage message)
        {
            return FindEntry(message, context.IndividualEntries);
        }

        private DataModel.EntryBase? FindRelay(OnlineResultMessage message)
        {
            return FindEntry(message, context.RelayEntries);
        }

        private DataModel.EntryBase? FindEntry(OnlineResultMessage message, IEnumerable<DataModel.EntryBase> entries)
        {
            // Entries that are not accepted are skipped. If several entries match, the first one
            // is used.
            return entries.FirstOrDefault(x => x.IsAccepted && x.Event.EventNumber == message.EventNumber && x.Heat.HeatNumber == message.HeatNumber && x.LineNumber == message.Lane);
        }
    }
}
