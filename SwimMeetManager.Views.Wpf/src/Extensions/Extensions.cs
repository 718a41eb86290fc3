/*
 * Lets a view model run a callback whenever an item in an observable collection raises
 * IsValidChanged. It does this by wiring one shared handler onto items as they are added and
 * unwiring it as they leave.
 */
using SwimMeetManager.Views.Wpf.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SwimMeetManager.Views.Wpf.Extensions
{
    public static class Extensions
    {
        public static void HandleOnValidationChanged<T>(this ObservableCollection<T> collection, Action action) where T : PropertyChangedNotification
        {
            // A single delegate instance is kept so that the same reference can be unsubscribed
            // later; a fresh lambda would not unsubscribe.
            EventHandler validChanged = (sender1, e1) => action();

            // Only items added after this call are hooked. Items already in the collection get no
            // handler, and Replace actions are not matched.
            collection.CollectionChanged += (sender, e) =>
            {
                if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
                {
                    foreach (T add in e.NewItems)
                    {
                        add.IsValidChanged += validChanged;
                    }
                }
                if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
                {
                    foreach (T remove in e.OldItems)
                    {
                        remove.IsValidChanged -= validChanged;
                    }
                }

                // On Reset the loop walks the collection as it stands after the reset, not the
                // items that were removed.
                if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
                {
                    foreach (var item in collection)
                    {
                        item.IsValidChanged -= validChanged;
                    }
                }
            };
        }
    }
}
