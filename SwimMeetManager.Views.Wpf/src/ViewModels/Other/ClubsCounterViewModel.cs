/*
 * Keeps an editable list of clubs, each a ClubCounterViewModel whose fields notify on change so
 * grid cells can edit them directly. AddCommand and RemoveCommand change the list, and
 * SelectedClub links them: adding selects the new row, and removing acts on whatever row is
 * selected.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;

namespace SwimMeetManager.Views.Wpf.ViewModels.Other
{
    /// <summary>
    /// The list of known clubs that new clubs are filled from; rows are edited in place.
    /// </summary>
    public class ClubsCounterViewModel : ViewModelBase
    {
        public ClubsCounterViewModel()
        {
            // The new club starts with every text field empty and WebId 0, and it is selected at
            // once so it can be filled in.
            AddCommand = new RelayCommand(_ =>
            {
                var club = new ClubCounterViewModel();
                Clubs.Add(club);
                SelectedClub = club;
            });
            // Removal is enabled only while a club is selected; the SelectedClub setter re-raises
            // this check.
            RemoveCommand = new RelayCommand(_ => Clubs.Remove(SelectedClub), _ => SelectedClub != null);
        }

        public ObservableCollection<ClubCounterViewModel> Clubs { get; } = new ObservableCollection<ClubCounterViewModel>();

        public RelayCommand AddCommand { get; }

        public RelayCommand RemoveCommand { get; }

        public ClubCounterViewModel SelectedClub
        {
            get => GetValue(() => SelectedClub);
            set
            {
                SetValue(() => SelectedClub, value);
                RemoveCommand.RaiseCanExecuteChanged(this, EventArgs.Empty);
            }
        }
    }

    public class ClubCounterViewModel : PropertyChangedNotification
    {
        /// <summary>
        /// ShortName and Name are the only fields marked required; the remaining fields may stay
        /// empty.
        /// </summary>
        [Required(ErrorMessage = "Pole je povinné")]
        public string ShortName
        {
            get => GetValue(() => ShortName);
            set => SetValue(() => ShortName, value);
        }

        [Required(ErrorMessage = "Pole je povinné")]
        public string Name
        {
            get => GetValue(() => Name);
            set => SetValue(() => Name, value);
        }

        public string Address
        {
            get => GetValue(() => Address);
            set => SetValue(() => Address, value);
        }

        public string Phone
        {
            get => GetValue(() => Phone);
            set => SetValue(() => Phone, value);
        }

        public string Email
        {
            get => GetValue(() => Email);
            set => SetValue(() => Email, value);
        }

        public string Web
        {
            get => GetValue(() => Web);
            set => SetValue(() => Web, value);
        }

        /// <summary>
        /// WebId is a number, so an unset value reads as 0 rather than empty.
        /// </summary>
        public int WebId
        {
            get => GetValue(() => WebId);
            set => SetValue(() => WebId, value);
        }

        public string Person
        {
            get => GetValue(() => Person);
            set => SetValue(() => Person, value);
        }

        public string Country
        {
            get => GetValue(() => Country);
            set => SetValue(() => Country, value);
        }

        public string Region
        {
            get => GetValue(() => Region);
            set => SetValue(() => Region, value);
        }
    }
}
