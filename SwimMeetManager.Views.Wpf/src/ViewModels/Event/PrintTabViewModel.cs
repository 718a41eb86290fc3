/*
 * Groups the seeding and results print options under one tab; both are created once and never
 * replaced, and the tab always reports itself valid.
 */
using System.Linq.Expressions;
namespace SwimMeetManager.Views.Wpf.ViewModels.Event
{
    public class PrintTabViewModel : PropertyChangedNotification
    {
        public override bool IsValid => true;
        public PrintSeedingViewModel Seeding { get; } = new PrintSeedingViewModel();
        public PrintResultsViewModel Results { get; } = new PrintResultsViewModel();
    }
}
