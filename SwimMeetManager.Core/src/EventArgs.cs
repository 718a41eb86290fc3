/*
 * Event arguments carrying one read-only item of any type, set at construction.
 */
using System;

namespace SwimMeetManager.Core {
    public class EventArgs<T> : EventArgs {
        public EventArgs(T item) => this.Item = item;

        public T Item { get; }
    }
}
