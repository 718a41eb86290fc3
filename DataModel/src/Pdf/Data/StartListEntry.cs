/*
 * Row models for a start list, holding ready-to-print strings. Each concrete class can be built
 * from a stored entry or as a placeholder for an empty lane, which keeps the lane and heat text
 * and blanks the rest. From a stored entry, the lane is the line number when the entry is accepted
 * and its position otherwise. The name gains the localized out-of-competition suffix when that
 * flag is set.
 */
using System.Collections.Generic;
using System.Linq;
using DataModel.Extensions;
using DataModel.Localizations;
using SwimMeetManager.Core;

namespace DataModel.Pdf.Data
{
    public abstract class StartListEntry
    {
        /// <summary>
        /// LaneNumber keeps the number; Lane is the same value as text for printing.
        /// </summary>
        public int LaneNumber { get; protected set; }

        public string Lane { get; protected set; }

        public string Heat { get; protected set; }

        public string EntryName { get; protected set; }

        public string EntryTime { get; protected set; }

        public string ClubShortName { get; protected set; }

        public string Category { get; protected set; }
    }

    public class StartListIndividualEntry : StartListEntry
    {
        public string BirthYear { get; }
        
        public string ClubName { get; }
        
        public StartListIndividualEntry(int lane, string heat)
        {
            this.LaneNumber = lane;
            this.Lane = lane.ToString();
            this.Heat = heat;
            this.EntryName = string.Empty;
            this.BirthYear = string.Empty;
            this.ClubShortName = string.Empty;
            this.ClubName = string.Empty;
            this.Category = string.Empty;
            this.EntryTime = string.Empty;
        }

        public StartListIndividualEntry(EntryIndividual entry)
        {
            var localizationManager = Repository.Resolve<ILocalizationManager>();
            var name = $"{entry.Competitor.FullName}{(entry.OutOfCompetition ? localizationManager.Localization.StartListOutOfCompetition : string.Empty)}";

            // Entries not accepted, such as reserves, have no lane, so their position is shown
            // instead. StartListEvent sets reserve positions by entry time before building these
            // rows.
            var laneNumber = entry.IsAccepted ? entry.LineNumber : entry.Position;
            var category = entry.Event.GetCategoriesShortText(entry.Competitor);
            
            this.LaneNumber = laneNumber;
            this.Lane = laneNumber.ToString();
            // An entry with no heat, such as a reserve, leaves Heat null.
            this.Heat = entry.Heat?.HeatNumberText;
            this.EntryName = name;
            this.BirthYear = entry.Competitor.BirthYear.ToString();
            this.ClubShortName = entry.Club.ShortName;
            this.ClubName = entry.Club.Name;
            this.Category = category;
            this.EntryTime = entry.EntryTime.ToString();
        }
    }

    public class StartListRelayEntry : StartListEntry
    {
        public List<StartListRelayCompetitor> Competitors { get; } = new List<StartListRelayCompetitor>();
        
        public StartListRelayEntry(int lane, string heat)
        {
            this.LaneNumber = lane;
            this.Lane = lane.ToString();
            this.Heat = heat;
            this.EntryName = string.Empty;
            this.EntryTime = string.Empty;
            // Category is not set here, so an empty relay lane leaves it null, while an empty
            // individual lane gets an empty string.
            this.ClubShortName = string.Empty;
        }

        public StartListRelayEntry(EntryRelay relay)
        {
            var localizationManager = Repository.Resolve<ILocalizationManager>();
            var laneNumber = relay.IsAccepted ? relay.LineNumber : relay.Position;
            var entryName = $"{relay.Name}{(relay.OutOfCompetition ? localizationManager.Localization.StartListOutOfCompetition : string.Empty)}";
            
            this.LaneNumber = laneNumber;
            this.Lane = laneNumber.ToString();
            this.Heat = relay.Heat?.HeatNumberText;
            this.EntryName = entryName;
            this.EntryTime = relay.EntryTime.ToString();
            this.ClubShortName = relay.Club.ShortName;
            // The cast selects the EntryBase overload, whereas individual entries pass their
            // competitor.
            this.Category = relay.Event.GetCategoriesShortText((EntryBase)relay);

            // Members are copied in the order the relay lists them.
            Competitors.AddRange(relay.Competitors.Select(c => new StartListRelayCompetitor(c)));
        }
    }
}
