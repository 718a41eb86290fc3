/*
 * Event data carrying a heat as its Item, plus the lane number concerned.
 */
using SwimMeetManager.Core;
using System;

namespace DataModel;

public class DelayedEntryEventArgs : EventArgs<Heat>
{
    public int LaneNumber { get; }
    public DelayedEntryEventArgs(Heat heat, int laneNumber) : base(heat)
    {
        this.LaneNumber = laneNumber;
    }
}
