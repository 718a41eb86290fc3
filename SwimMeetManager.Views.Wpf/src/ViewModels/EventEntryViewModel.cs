/*
 * Backs the form that enters a competitor into an event's heat and lane with an entry time. Clubs
 * and Competitors are each wrapped in a ListCollectionView. The competitor view is filtered by the
 * selected Club, and the Club setter refreshes it, so the list matches the current club. Until a
 * club is chosen, the competitor list is empty. Competitor and EntryTime are required, and each
 * competitor item carries its club, which the filter compares by Id.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Windows.Data;
using SwimMeetManager.Views.Wpf.Enums;
using SwimMeetManager.Views.Wpf.Models;

namespace SwimMeetManager.Views.Wpf.ViewModels
{
    public class EventEntryViewModel : ViewModelBase
    {
        public ObservableCollection<CompetitorItem> Competitors { get; } = new ObservableCollection<CompetitorItem>();
        public ObservableCollection<ClubItem> Clubs { get; } = new ObservableCollection<ClubItem>();
        public ListCollectionView ClubsView { get; }
        public ListCollectionView CompetitorsView { get; }
        public string EventName
        {
            get => GetValue(() => EventName);
            set => SetValue(() => EventName, value);
        }

        public string HeatLane
        {
            get => GetValue(() => HeatLane);
            set => SetValue(() => HeatLane, value);
        }

        public int HeatNumber
        {
            get => GetValue(() => HeatNumber);
            set => SetValue(() => HeatNumber, value);
        }

        public int Lane
        {
            get => GetValue(() => Lane);
            set => SetValue(() => Lane, value);
        }

        public int CursorPosition
        {
            get => GetValue(() => CursorPosition);
            set => SetValue(() => CursorPosition, value);
        }

        public ClubItem Club
        {
            get => GetValue(() => Club);
            set
            {
                SetValue(() => Club, value);
                // Refresh comes after storing the value, otherwise Filter would still see the
                // previous club. Setting Club to null empties the list.
                CompetitorsView.Refresh();
            }
        }

        [Required(ErrorMessage = "Pole je povinné")]
        public CompetitorItem Competitor
        {
            get => GetValue(() => Competitor);
            set => SetValue(() => Competitor, value);
        }

        [Required(ErrorMessage = "Pole je povinné")]
        public SwimTime EntryTime
        {
            get => GetValue(() => EntryTime);
            set => SetValue(() => EntryTime, value);
        }

        public bool OutOfCompetition
        {
            get => GetValue(() => OutOfCompetition);
            set => SetValue(() => OutOfCompetition, value);
        }


        public EventEntryViewModel()
        {
            // ClubsView has no filter or grouping; only CompetitorsView depends on the selected
            // club.
            ClubsView = new ListCollectionView(Clubs);
            CompetitorsView = new ListCollectionView(Competitors);
            CompetitorsView.Filter = Filter;
        }

        public bool Filter(object item)
        {
            // With no club selected, every competitor is hidden rather than all of them being
            // shown.
            if (Club == null)
            {
                return false;
            }
            // The direct cast holds because the view wraps Competitors, so every item is a
            // CompetitorItem. Its Club is never null because the constructor rejects null.
            var competitor = (CompetitorItem) item;
            // Clubs are compared by Id, not by reference, so a competitor matches even when its
            // ClubItem is a different instance from the one in Clubs.
            return competitor.Club.Id == Club.Id;
        }

        public class CompetitorItem : ListItemBase<CompetitorItem>
        {
            public CompetitorItem(long id, string firstName, string lastName, int bornYear, Gender gender, ClubItem club)
            {
                Id = id;
                FirstName = firstName;
                LastName = lastName;
                BornYear = bornYear;
                Gender = gender;
                // Rejecting a null club here is what lets Filter read competitor.Club without a
                // null check.
                Club = club ?? throw new ArgumentNullException(nameof(club));
            }

            public long Id { get; }
            public string FirstName { get; }
            public string LastName { get; }
            public int BornYear { get; }
            public Gender Gender { get; }
            public ClubItem Club { get; }
            /// <summary>
            /// FullName and ToString both put the last name first, then a space, then the first
            /// name.
            /// </summary>
            public string FullName => LastName + " " + FirstName;

            protected override bool Equals(CompetitorItem obj)
            {
                return obj.Id == Id;
            }

            public override int GetHashCode()
            {
                return (int) Id;
            }

            public override string ToString()
            {
                return LastName + " " + FirstName;
            }
        }

        /// <summary>
        /// Club choice shown as the short name and the name joined by " - ". Equality and hash use
        /// only Id, which is also what Filter compares.
        /// </summary>
        public class ClubItem : ListItemBase<ClubItem>
        {
            public ClubItem(long id, string shortName, string name)
            {
                Id = id;
                ShortName = shortName;
                Name = name;
            }

            public long Id { get; }
            public string ShortName { get; }
            public string Name { get; }

            protected override bool Equals(ClubItem obj)
            {
                return obj.Id == Id;
            }

            public override int GetHashCode()
            {
                return (int) Id;
            }

            public override string ToString()
            {
                return ShortName + " - " + Name;
            }
        }
    }
}
