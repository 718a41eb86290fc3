using System;
using System.Collections.ObjectModel;
using SwimMeetManager.Views.Wpf.Enums;
using SwimMeetManager.Views.Wpf.ViewModels.Base;

namespace SwimMeetManager.Views.Wpf.ViewModels.Other
{
    /// <summary>
    /// Masters points for a time of the chosen stroke, distance, gender, birth year and pool
    /// length. The caller sets the function that looks the masters tables up; it takes the time,
    /// the stroke id, the distance id, the gender value, the birth year and the pool length.
    /// </summary>
    public class MastersPointsCalculatorViewModel : ViewModelBase
    {
        public MastersPointsCalculatorViewModel()
        {
            PoolLengths.Add(25);
            PoolLengths.Add(50);
            CalculatePointsCommand = new RelayCommand(_ => Points = CalculatePointsFunc(Time, Stroke.Id, Distance.Id, (int)Gender, BirthYear, PoolLength), _ => Stroke != null && Distance != null);
        }

        public ObservableCollection<ListItem<long>> Strokes { get; } = new ObservableCollection<ListItem<long>>();

        public ObservableCollection<ListItem<long>> Distances { get; } = new ObservableCollection<ListItem<long>>();

        public ObservableCollection<int> PoolLengths { get; } = new ObservableCollection<int>();

        public Func<string, long, long, int, int, int, double> CalculatePointsFunc { get; set; }

        public RelayCommand CalculatePointsCommand { get; }

        public ListItem<long> Stroke
        {
            get => GetValue(() => Stroke);
            set
            {
                SetValue(() => Stroke, value);
                CalculatePointsCommand.RaiseCanExecuteChanged(this, EventArgs.Empty);
            }
        }

        public ListItem<long> Distance
        {
            get => GetValue(() => Distance);
            set
            {
                SetValue(() => Distance, value);
                CalculatePointsCommand.RaiseCanExecuteChanged(this, EventArgs.Empty);
            }
        }

        public Gender Gender
        {
            get => GetValue(() => Gender);
            set => SetValue(() => Gender, value);
        }

        public int BirthYear
        {
            get => GetValue(() => BirthYear);
            set => SetValue(() => BirthYear, value);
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

        public double Points
        {
            get => GetValue(() => Points);
            set => SetValue(() => Points, value);
        }
    }
}
