/*
 * Weak event registry keyed by event name. Each subscription stores the handler's MethodInfo and a
 * weak reference to its target, so subscribing does not keep the target alive. The caller owns the
 * dictionary and passes it to every call. HandleEvent invokes live handlers by reflection and
 * prunes subscriptions whose targets have been collected, while static handlers are kept and
 * invoked every time.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace SwimMeetManager.Views.Wpf.ViewModels.Base
{
    internal static class EventManagerService
    {
        /// <summary>
        /// The list for an event name is created on its first subscription. Subscribing the same
        /// target and method twice adds two entries, and both are then invoked.
        /// </summary>
        internal static void AddEventHandler(string eventName, object handlerTarget, MethodInfo methodInfo, Dictionary<string, List<Subscription>> eventHandlers)
        {
            if (!eventHandlers.TryGetValue(eventName, out var targets))
            {
                targets = new List<Subscription>();
                eventHandlers.Add(eventName, targets);
            }

            // A static handler is stored without a WeakReference, so HandleEvent never prunes it.
            if (handlerTarget == null)
            {
                // Handler is static

                targets.Add(new Subscription(null, methodInfo));
            }
            else
            {
                targets.Add(new Subscription(new WeakReference(handlerTarget), methodInfo));
            }

        }

        internal static void RemoveEventHandler(string eventName, object handlerTarget, MemberInfo methodInfo, Dictionary<string, List<Subscription>> eventHandlers)
        {
            if (!eventHandlers.TryGetValue(eventName, out var subscriptions))
            {
                return;
            }

            // Scans from the end and removes only the first match found. With duplicate
            // subscriptions, one call removes the most recently added one.
            for (int i = subscriptions.Count; i > 0; i--)
            {
                var subscription = subscriptions[i - 1];

                // For a static subscription Subscriber is null, so the null-conditional gives null
                // and matches a null handlerTarget; targets are compared by reference.
                if (subscription.Subscriber?.Target != handlerTarget)
                {
                    continue;
                }

                // Methods are matched by name only, so overloads with the same name on one target
                // are not told apart.
                if (subscription.Handler.Name != methodInfo.Name)
                {
                    continue;
                }

                subscriptions.Remove(subscription);
                return;
            }
        }


        internal static void HandleEvent(string eventName, object sender, object eventArgs, Dictionary<string, List<Subscription>> eventHandlers)
        {
            // Targets are gathered into a separate list before any handler runs. A handler that
            // subscribes or unsubscribes during the call therefore does not disturb the loop over
            // targets.
            var invocationList = new List<Tuple<object, MethodInfo>>();
            var subscriptionsToRemove = new List<Subscription>();

            if (eventHandlers.TryGetValue(eventName, out var targets))
            {
                for (int i = 0; i < targets.Count; i++)
                {
                    var subscription = targets[i];

                    if (subscription.Subscriber == null)
                    {
                        invocationList.Add(Tuple.Create<object, MethodInfo>(null, subscription.Handler));
                    }
                    else
                    {
                        // Reading Target once into a local, and then into the tuple, holds a
                        // strong reference until the call, so the object cannot be collected
                        // between the check and the invoke.
                        var target = subscription.Subscriber.Target;

                        if (target == null)
                        {
                            // Clean up old targets (weak references)
                            subscriptionsToRemove.Add(subscription);
                        }
                        else
                        {
                            invocationList.Add(Tuple.Create(target, subscription.Handler));
                        }
                    }
                }

                // Clean up if some old targets don't exist anymore
                for (int i = 0; i < subscriptionsToRemove.Count; i++)
                {
                    var subscription = subscriptionsToRemove[i];
                    targets.Remove(subscription);
                }
            }

            for (var i = 0; i < invocationList.Count; i++)
            {
                var invocation = invocationList[i];
                // Each handler must take exactly two parameters, sender and args. An exception
                // from a handler arrives wrapped in TargetInvocationException and stops the
                // handlers after it.
                invocation.Item2.Invoke(invocation.Item1, new object[] { sender, eventArgs });
            }
        }
    }
}
