/*
 * Edits one relay entry: its club, name, entry time and out-of-competition flag, and the ordered
 * list of swimmers taken from that club. Competitors and RelayCompetitors are kept as separate
 * pools. Adding moves a swimmer into the relay with the next Position, removing moves them back
 * and renumbers the rest 1..n, and moving up or down swaps Position with the neighbour. The pool
 * view shows only the selected club's swimmers, sorted by FullName, and the relay view is sorted
 * by Position. Because Position changes in place, each step ends with Refresh calls.
 * RelayCompetitorsCount mirrors the relay size so it can be validated against CompetitorsCount.
 */
using SwimMeetManager.Views.Wpf.Enums;
using SwimMeetManager.Views.Wpf.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Data;

namespace SwimMeetManager.Views.Wpf.ViewModels
{
    public class RelayViewModel : ViewModelBase
    {
        public System.Collections.ObjectModel.ObservableCollection<ClubItem> Clubs { get; } = new System.Collections.ObjectModel.ObservableCollection<ClubItem>();
        public System.Collections.ObjectModel.ObservableCollection<CompetitorItem> Competitors { get; } = new System.Collections.ObjectModel.ObservableCollection<CompetitorItem>();
        public System.Collections.ObjectModel.ObservableCollection<CompetitorItem> RelayCompetitors { get; } = new System.Collections.ObjectModel.ObservableCollection<CompetitorItem>();
        public RelayViewModel()
        {
            // Add is enabled only while a swimmer is selected and the relay has a free slot. For
            // example, with CompetitorsCount 4 and four members, it is disabled.
            AddCompetitorCommand = new RelayCommand(o => AddCompetitor(SelectedCompetitor),
                o => SelectedCompetitor != null && RelayCompetitors.Count < CompetitorsCount);
            RemoveCompetitorCommand = new RelayCommand(o => RemoveCompetitor(SelectedRelayCompetitor),
                o => SelectedRelayCompetitor != null);
            MoveUpCommand = new RelayCommand(o => MoveUp(SelectedRelayCompetitor),
                o => SelectedRelayCompetitor != null);
            MoveDownCommand = new RelayCommand(o => MoveDown(SelectedRelayCompetitor),
                o => SelectedRelayCompetitor != null);
            // Until a Club is chosen, FilterCompetitors rejects everything, so the pool view
            // starts empty.
            CompetitorsSource = new ListCollectionView(Competitors)
            {
                CustomSort = Comparer<CompetitorItem>.Create((x, y) => string.Compare(x?.FullName, y?.FullName)),
                Filter = FilterCompetitors
            };
            RelayCompetitorsSource = new ListCollectionView(RelayCompetitors)
            {
                CustomSort = Comparer<CompetitorItem>.Create((x, y) => x.Position.CompareTo(y.Position))
            };
        }

        public ListCollectionView CompetitorsSource { get; }
        public ListCollectionView RelayCompetitorsSource { get; }
        public RelayCommand AddCompetitorCommand { get; }
        public RelayCommand RemoveCompetitorCommand { get; }
        public RelayCommand MoveUpCommand { get; }
        public RelayCommand MoveDownCommand { get; }

        public string EventName
        {
            get => GetValue(() => EventName);
            set => SetValue(() => EventName, value);
        }
        [Required(ErrorMessage = "Pole je povinné")]
        public string RelayName
        {
            get => GetValue(() => RelayName);
            set => SetValue(() => RelayName, value);
        }
        [Required(ErrorMessage = "Pole je povinné")]
        public ClubItem Club
        {
            get => GetValue(() => Club);
            set
            {
                SetValue(() => Club, value);
                // Assigning Filter again makes the view re-run it for the new club. RelayName is
                // then overwritten with the club's Name, or set to null when the club is cleared,
                // so a name typed earlier is replaced.
                CompetitorsSource.Filter = FilterCompetitors;
                RelayName = value?.Name;
            }
        }
        [Required(ErrorMessage = "Pole je povinné")]
        public SwimTime EntryTime
        {
            get => GetValue(() => EntryTime);
            set => SetValue(() => EntryTime, value);
        }
        public int CompetitorsCount
        {
            get => GetValue(() => CompetitorsCount);
            set => SetValue(() => CompetitorsCount, value);
        }
        public int CursorPosition
        {
            get => GetValue(() => CursorPosition);
            set => SetValue(() => CursorPosition, value);
        }
        public bool OutOfCompetition
        {
            get => GetValue(() => OutOfCompetition);
            set => SetValue(() => OutOfCompetition, value);
        }
        [CustomValidation(typeof(RelayViewModel), nameof(ValidateRelayCompetitorsCount), ErrorMessage = "Chybný počet závodníků štafety")]
        public int RelayCompetitorsCount
        {
            get => GetValue(() => RelayCompetitorsCount);
            set => SetValue(() => RelayCompetitorsCount, value);
        }
        public CompetitorItem SelectedCompetitor
        {
            get => GetValue(() => SelectedCompetitor);
            set
            {
                SetValue(() => SelectedCompetitor, value);
                // A new selection can change whether Add is allowed, so its CanExecute is
                // re-evaluated.
                AddCompetitorCommand.RaiseCanExecuteChanged(this, EventArgs.Empty);
            }
        }
        public CompetitorItem SelectedRelayCompetitor
        {
            get => GetValue(() => SelectedRelayCompetitor);
            set
            {
                SetValue(() => SelectedRelayCompetitor, value);
                RemoveCompetitorCommand.RaiseCanExecuteChanged(this, EventArgs.Empty);
                MoveUpCommand.RaiseCanExecuteChanged(this, EventArgs.Empty);
                MoveDownCommand.RaiseCanExecuteChanged(this, EventArgs.Empty);
            }
        }

        private void AddCompetitor(CompetitorItem competitor)
        {
            // The limit is checked again here because the command can run without CanExecute
            // having been re-raised after the last add. The new member's Position equals the new
            // count, so the first swimmer gets 1 and the fourth gets 4. Removing them from
            // Competitors keeps them from being added twice.
            if (CompetitorsCount > RelayCompetitors.Count)
            {
                RelayCompetitors.Add(competitor);
                competitor.Position = RelayCompetitors.Count;
                Competitors.Remove(competitor);
                RelayCompetitorsCount = RelayCompetitors.Count;
                CompetitorsSource.Refresh();
                RelayCompetitorsSource.Refresh();
            }
        }
        private void RemoveCompetitor(CompetitorItem competitor)
        {
            // Position 0 marks a swimmer who is back in the pool. Add is re-evaluated because a
            // slot has just opened.
            RelayCompetitors.Remove(competitor);
            Competitors.Add(competitor);
            competitor.Position = 0;
            AddCompetitorCommand.RaiseCanExecuteChanged(this, EventArgs.Empty);
            RelayCompetitorsCount = RelayCompetitors.Count;
            int i = 1;
            // The remaining members are renumbered in their current order, so no gap is left. For
            // example, removing position 2 from 1,2,3,4 leaves 1,3,4, which becomes 1,2,3. The
            // order is captured with ToList before any Position is rewritten.
            foreach (var competitorItem in RelayCompetitors.OrderBy(x => x.Position).ToList())
            {
                competitorItem.Position = i++;
            }
            CompetitorsSource.Refresh();
            RelayCompetitorsSource.Refresh();
        }
        private void MoveUp(CompetitorItem competitor)
        {
            // Position 1 is the first leg and cannot move up. Otherwise the swimmer swaps with
            // whoever is one place above, so positions 3 and 2 become 2 and 3.
            if (competitor.Position > 1)
            {
                var prevCompetitor = RelayCompetitors.FirstOrDefault(x => x.Position == competitor.Position - 1);

                if (prevCompetitor != null)
                {
                    prevCompetitor.Position += 1;
                    competitor.Position -= 1;
                    CompetitorsSource.Refresh();
                    RelayCompetitorsSource.Refresh();
                }
            }
        }
        private void MoveDown(CompetitorItem competitor)
        {
            // The last position, equal to the relay count, cannot move down. Otherwise the swimmer
            // swaps Position with the next member.
            if (competitor.Position < RelayCompetitors.Count)
            {
                var nextCompetitor = RelayCompetitors.FirstOrDefault(x => x.Position == competitor.Position + 1);

                if (nextCompetitor != null)
                {
                    nextCompetitor.Position -= 1;
                    competitor.Position += 1;
                    CompetitorsSource.Refresh();
                    RelayCompetitorsSource.Refresh();
                }
                CompetitorsSource.Refresh();
                RelayCompetitorsSource.Refresh();
            }
        }
        /// <summary>
        /// Competitors are matched to the selected club by Id, not by reference, so separately
        /// created ClubItem objects for the same club still match. The cast expects the pool to
        /// hold only CompetitorItem objects.
        /// </summary>
        private bool FilterCompetitors(object item)
        {
            if (Club == null)
                return false;

            var competitor = (CompetitorItem)item;
            return competitor.Club.Id == Club.Id;
        }

        /// <summary>
        /// A count of 0 passes, so an empty relay is accepted. Any other count must equal
        /// CompetitorsCount: with CompetitorsCount 4, a count of 3 fails and 4 passes.
        /// </summary>
        public static ValidationResult ValidateRelayCompetitorsCount(int count, ValidationContext context)
        {
            var viewModel = (RelayViewModel)context.ObjectInstance;

            return count > 0 && viewModel.CompetitorsCount != count ? new ValidationResult("Chybný počet závodníků štafety") : ValidationResult.Success;
        }

        /// <summary>
        /// Club choice for the relay. Equality and hash use Id, and ToString shows "ShortName -
        /// Name".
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
            public string FullName => ShortName + " - " + Name;

            protected override bool Equals(ClubItem obj) => Id == obj.Id;
            public override int GetHashCode() => (int)Id;
            public override string ToString() => FullName;
        }
        public class CompetitorItem : ListItemBase<CompetitorItem>
        {
            /// <summary>
            /// Club is required because FilterCompetitors reads Club.Id. Passing null throws
            /// ArgumentNullException.
            /// </summary>
            public CompetitorItem(long id, string firstName, string lastName, int birthYear, Gender gender, ClubItem club)
            {
                Id = id;
                FirstName = firstName;
                LastName = lastName;
                BirthYear = birthYear;
                Gender = gender;
                Club = club ?? throw new ArgumentNullException(nameof(club));
            }

            public long Id { get; }
            public string FirstName { get; }
            public string LastName { get; }
            public int BirthYear { get; }
            public Gender Gender { get; }
            public ClubItem Club { get; }

            /// <summary>
            /// 0 means the swimmer is in the pool; 1..n gives the leg order within the relay.
            /// </summary>
            public int Position { get; set; }
            /// <summary>
            /// The upper-cased last name is followed directly by the first name, with no separator:
            /// "Novak" and "Jan" give "NOVAKJan". The pool view sorts by this string.
            /// </summary>
            public string FullName => LastName.ToUpperInvariant() + FirstName;

            public override string ToString() => FullName;
            protected override bool Equals(CompetitorItem obj) => Id == obj.Id;
            public override int GetHashCode() => (int)Id;
        }
    }
}
