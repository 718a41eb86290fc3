namespace SwimMeetManager.Views.Wpf.ViewModels.Printing
{
    /// <summary>
    /// Title and the four columns of the printed list of referees.
    /// </summary>
    public class RefereesViewModel : PrintViewModel
    {
        public string PageTitle
        {
            get => GetValue(() => PageTitle);
            set => SetValue(() => PageTitle, value);
        }

        public ColumnViewModel ColumnFunction { get; } = new ColumnViewModel();

        public ColumnViewModel ColumnName { get; } = new ColumnViewModel();

        public ColumnViewModel ColumnClub { get; } = new ColumnViewModel();

        public ColumnViewModel ColumnQualification { get; } = new ColumnViewModel();
    }
}
