/*
 * Records event subscriptions by event name, where each Subscription holds the subscriber only
 * through a WeakReference together with the handler's MethodInfo. The generic manager accepts
 * typed EventHandler delegates and the non-generic one accepts any Delegate; both check their
 * arguments and then pass storage, removal and raising to EventManagerService along with their own
 * dictionary. The event name defaults to the calling member through CallerMemberName, so Add or
 * Remove called from an event accessor files the handler under that event's name. HandleEvent must
 * be given the same name to reach those handlers.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
namespace SwimMeetManager.Views.Wpf.ViewModels.Base
{
    public class WeakEventManager<TEventArgs>
    {
        /// <summary>
        /// Each manager instance owns its own map, handed to EventManagerService on every call, so
        /// handlers never cross between instances.
        /// </summary>
        private readonly Dictionary<string, List<Subscription>> _eventHandlers = new Dictionary<string, List<Subscription>>();
        public void AddEventHandler(EventHandler<TEventArgs> handler, [CallerMemberName] string eventName = "")
        {
            // An explicitly passed empty or blank name is rejected, since handlers are looked up
            // by this name.
            if (string.IsNullOrWhiteSpace(eventName))
            {
                throw new ArgumentNullException(nameof(eventName));
            }
            if (handler == null)
            {
                throw new ArgumentNullException(nameof(handler));
            }
            // The delegate is split into its target object and method; for a static method Target
            // is null, so only the MethodInfo identifies it.
            EventManagerService.AddEventHandler(eventName, handler.Target, handler.GetMethodInfo(), _eventHandlers);
        }
        public void RemoveEventHandler(EventHandler<TEventArgs> handler, [CallerMemberName] string eventName = "")
        {
            if (string.IsNullOrWhiteSpace(eventName))
            {
                throw new ArgumentNullException(nameof(eventName));
            }
            if (handler == null)
            {
                throw new ArgumentNullException(nameof(handler));
            }
            EventManagerService.RemoveEventHandler(eventName, handler.Target, handler.GetMethodInfo(), _eventHandlers);
        }
        /// <summary>
        /// There are no argument checks here; eventName must match the name used when subscribing
        /// or no handler is found.
        /// </summary>
        public void HandleEvent(object sender, TEventArgs eventArgs, string eventName)
        {
            EventManagerService.HandleEvent(eventName, sender, eventArgs, _eventHandlers);
        }
    }
    public class WeakEventManager
    {
        private readonly Dictionary<string, List<Subscription>> _eventHandlers = new Dictionary<string, List<Subscription>>();
        public void AddEventHandler(Delegate handler, [CallerMemberName] string eventName = "")
        {
            if (string.IsNullOrWhiteSpace(eventName))
            {
                throw new ArgumentNullException(nameof(eventName));
            }
            if (handler == null)
            {
                throw new ArgumentNullException(nameof(handler));
            }
            // Any delegate type is accepted; it is split into target and method in the same way as
            // the typed version.
            EventManagerService.AddEventHandler(eventName, handler.Target, handler.GetMethodInfo(), _eventHandlers);
        }
        public void RemoveEventHandler(Delegate handler, [CallerMemberName] string eventName = "")
        {
            if (string.IsNullOrWhiteSpace(eventName))
            {
                throw new ArgumentNullException(nameof(eventName));
            }
            if (handler == null)
            {
                throw new ArgumentNullException(nameof(handler));
            }
            EventManagerService.RemoveEventHandler(eventName, handler.Target, handler.GetMethodInfo(), _eventHandlers);
        }
        /// <summary>
        /// eventArgs is untyped here, unlike the generic manager, so handler signatures are not
        /// checked at compile time.
        /// </summary>
        public void HandleEvent(object sender, object eventArgs, string eventName)
        {
            EventManagerService.HandleEvent(eventName, sender, eventArgs, _eventHandlers);
        }
    }
    /// <summary>
    /// Value type pairing the weak subscriber reference with the method to invoke on it.
    /// </summary>
    internal struct Subscription
    {
        public Subscription(WeakReference subscriber, MethodInfo handler)
        {
            Subscriber = subscriber;
            // Only the handler is null-checked; the subscriber reference is stored exactly as
            // passed.
            Handler = handler ?? throw new ArgumentNullException(nameof(handler));
        }
        public WeakReference Subscriber { get; }
        public MethodInfo Handler { get; }
    }
}
