using System.Collections.ObjectModel;

namespace SwimMeetManager.Views.Wpf.ViewModels.Other
{
    /// <summary>
    /// The FINA points tables to choose from and the one the competition uses.
    /// </summary>
    public class PointsSelectionViewModel : ViewModelBase
    {
        public ObservableCollection<string> PointsTables { get; } = new ObservableCollection<string>();

        public string SelectedPointsTable
        {
            get => GetValue(() => SelectedPointsTable);
            set => SetValue(() => SelectedPointsTable, value);
        }
    }
}
