using System;
using System.Collections.ObjectModel;
using SwimMeetManager.Views.Wpf.Enums;
using SwimMeetManager.Views.Wpf.ViewModels.Base;

namespace SwimMeetManager.Views.Wpf.ViewModels.Other
{
    /// <summary>
    /// FINA points for a time, or the time for some points, of the chosen stroke, distance, gender
    /// and pool length. The caller sets the two functions that look the points table up; they take
    /// the time or points, the stroke id, the distance id, the gender value and the pool length.
    /// </summary>
    public class FinaPointsCalculatorViewModel : ViewModelBase
    {
        public FinaPointsCalculatorViewModel()
        {
            PoolLengths.Add(25);
            PoolLengths.Add(50);
            CalculatePointsCommand = new RelayCommand(_ => Points = CalculatePointsFunc(Time, Stroke.Id, Distance.Id, (int)Gender, PoolLength), _ => Stroke != null && Distance != null);
            CalculateTimeCommand = new RelayCommand(_ => Time = CalculateTimeFunc(Points, Stroke.Id, Distance.Id, (int)Gender, PoolLength), _ => Stroke != null && Distance != null);
        }

        public ObservableCollection<ListItem<long>> Strokes { get; } = new ObservableCollection<ListItem<long>>();

        public ObservableCollection<ListItem<long>> Distances { get; } = new ObservableCollection<ListItem<long>>();

        public ObservableCollection<int> PoolLengths { get; } = new ObservableCollection<int>();

        public Func<string, long, long, int, int, int> CalculatePointsFunc { get; set; }

        public Func<int, long, long, int, int, string> CalculateTimeFunc { get; set; }

        public RelayCommand CalculatePointsCommand { get; }

        public RelayCommand CalculateTimeCommand { get; }

        public ListItem<long> Stroke
        {
            get => GetValue(() => Stroke);
            set
            {
                SetValue(() => Stroke, value);
                RaiseCanCalculateChanged();
            }
        }

        public ListItem<long> Distance
        {
            get => GetValue(() => Distance);
            set
            {
                SetValue(() => Distance, value);
                RaiseCanCalculateChanged();
            }
        }

        public Gender Gender
        {
            get => GetValue(() => Gender);
            set => SetValue(() => Gender, value);
        }

        public int PoolLength
        {
            get => GetValue(() => PoolLength);
            set => SetValue(() => PoolLength, value);
        }

        /// <summary>
        /// In the form "mm:ss,hh", e.g. "01:05,47".
        /// </summary>
        public string Time
        {
            get => GetValue(() => Time);
            set => SetValue(() => Time, value);
        }

        public int Points
        {
            get => GetValue(() => Points);
            set => SetValue(() => Points, value);
        }

        private void RaiseCanCalculateChanged()
        {
            CalculatePointsCommand.RaiseCanExecuteChanged(this, EventArgs.Empty);
            CalculateTimeCommand.RaiseCanExecuteChanged(this, EventArgs.Empty);
        }
    }
}
