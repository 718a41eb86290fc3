/*
 * Edits the list of distances, each a DistanceItemViewModel with a name, length, split length, leg
 * count and system flag. SelectedDistance decides what RemoveCommand acts on and whether it may
 * run.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;

namespace SwimMeetManager.Views.Wpf.ViewModels.Other
{
    /// <summary>
    /// The distances events can use. System distances are listed but cannot be removed, and only
    /// the user's distances are saved back.
    /// </summary>
    public class DistancesViewModel : ViewModelBase
    {
        public DistancesViewModel()
        {
            AddCommand = new RelayCommand(_ =>
            {
                // A new distance starts as an individual one (SectionCount 1) with the default
                // split length, Id 0 and IsSystem false, so it can be removed again; its Length
                // and SplitLength start at 0.
                var distance = new DistanceItemViewModel { SectionCount = 1, UseDefaultSplitLength = true };
                Distances.Add(distance);
                SelectedDistance = distance;
            });
            // Enabled only for a selected distance that is not a system one; the SelectedDistance
            // setter re-raises this check.
            RemoveCommand = new RelayCommand(_ => Distances.Remove(SelectedDistance), _ => SelectedDistance != null && !SelectedDistance.IsSystem);
        }

        public ObservableCollection<DistanceItemViewModel> Distances { get; } = new ObservableCollection<DistanceItemViewModel>();

        public RelayCommand AddCommand { get; }

        public RelayCommand RemoveCommand { get; }

        public DistanceItemViewModel SelectedDistance
        {
            get => GetValue(() => SelectedDistance);
            set
            {
                SetValue(() => SelectedDistance, value);
                RemoveCommand.RaiseCanExecuteChanged(this, EventArgs.Empty);
            }
        }
    }

    public class DistanceItemViewModel : PropertyChangedNotification
    {
        /// <summary>
        /// Id and IsSystem are plain properties without change notification, and new rows keep Id
        /// 0.
        /// </summary>
        public long Id { get; set; }

        public bool IsSystem { get; set; }

        [Required(ErrorMessage = "Pole je povinné")]
        public string Name
        {
            get => GetValue(() => Name);
            set => SetValue(() => Name, value);
        }

        public int Length
        {
            get => GetValue(() => Length);
            set => SetValue(() => Length, value);
        }

        public int SplitLength
        {
            get => GetValue(() => SplitLength);
            set => SetValue(() => SplitLength, value);
        }

        public bool UseDefaultSplitLength
        {
            get => GetValue(() => UseDefaultSplitLength);
            set => SetValue(() => UseDefaultSplitLength, value);
        }

        /// <summary>
        /// Number of legs; more than 1 makes a relay distance.
        /// </summary>
        [Range(1, int.MaxValue, ErrorMessage = "Hodnota musí být větší než 0.")]
        public int SectionCount
        {
            get => GetValue(() => SectionCount);
            set => SetValue(() => SectionCount, value);
        }
    }
}
