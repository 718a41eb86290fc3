using SwimMeetManager.Views.Wpf.Models;
using SwimMeetManager.Views.Wpf.ViewModels.OnlineResults;

namespace SwimMeetManager.Views.Wpf.Services
{
    /// <summary>
    /// The competition side of the live results: the heat a message belongs to, and writing the
    /// message's time into its entry.
    /// </summary>
    public interface IHeatService
    {
        int PoolLength { get; }

        Heat GetHeat(int eventNumber, int heatNumber);

        void UpdateEntry(OnlineResultMessage message, int currentDistance);
    }
}
