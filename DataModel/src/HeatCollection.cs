/*
 * Heat collection whose moves stay within one event: a heat swaps places with its nearest
 * neighbour of the same event, orders are renumbered, and the event's heat numbers are reset
 * unless the settings keep them.
 */
using DataModel.Extensions;

using SwimMeetManager.Core;

using System.Linq;

namespace DataModel;

public class HeatCollection : ObservableIdentityCollection<Heat>
{
    public override void MoveItemUp(Heat item)
    {
        var itemIndex = this.IndexOf((item));
        // LastOrDefault with a smaller Order finds the nearest preceding heat, because SetOrders
        // numbers heats in list order.
        var heatToMove = this.LastOrDefault(h => h.Event.Id == item.Event.Id && h.Order < item.Order);
        if (heatToMove != null)
        {
            var pos = this.IndexOf(heatToMove);
            this.Move(itemIndex, pos);
            this.SetOrders();
            this.SetEventHeatNumbers(item.Event);
        }
    }

    public override void MoveItemDown(Heat item)
    {
        var itemIndex = this.IndexOf(item);
        var heatToMove = this.FirstOrDefault(h => h.Event.Id == item.Event.Id && h.Order > item.Order);
        if (heatToMove != null)
        {
            var pos = this.IndexOf(heatToMove);
            this.Move(itemIndex, pos);
            this.SetOrders();
            this.SetEventHeatNumbers(item.Event);
        }
    }

    private void SetEventHeatNumbers(Event evt)
    {
        // Heat numbers restart at 1 in GetHeats order, e.g. three heats get 1, 2 and 3.
        if (Repository.Resolve<Settings>().App.KeepHeatNumbers)
        {
            return;
        }

        var heats = evt.GetHeats();
        var i = 1;
        foreach (var heat in heats)
        {
            heat.HeatNumber = i++;
        }
    }
}
