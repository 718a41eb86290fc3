/*
 * Helpers for running tasks without awaiting them directly: one reports a fire-and-forget task's
 * failure through a callback, the others block until an async function completes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace SwimMeetManager.Core.Extensions {
    public static class TaskExtensions {
        /// <summary>
        /// Pinned to TaskScheduler.Default so StartNew runs the work on the thread pool whatever
        /// scheduler the caller is currently on.
        /// </summary>
        private static readonly TaskFactory taskFactory =
            new TaskFactory(
                CancellationToken.None,
                TaskCreationOptions.None,
                TaskContinuationOptions.None,
                TaskScheduler.Default);

        /// <summary>
        ///     https://stackoverflow.com/questions/26771371/re-throw-exception-from-async-void-in-c-sharp/27181698#27181698
        /// </summary>
        public static async void SafeFireAndForget(
            this Task task,
            bool continueOnCapturedContext    = true,
            Action<Exception> onException     = null)
        {
            // With onException null the filter is false, so the exception is not caught here and
            // escapes this async void method.
            try {
                await task.ConfigureAwait(continueOnCapturedContext);
            } catch (Exception ex) when (onException != null) {
                onException(ex);
            }
        }

        /// <summary>
        /// StartNew yields a task of a task; Unwrap flattens it, and GetResult blocks and rethrows
        /// the original exception rather than an AggregateException.
        /// </summary>
        public static TResult RunSync<TResult>(this Func<Task<TResult>> func) => taskFactory
            .StartNew(func)
            .Unwrap()
            .GetAwaiter()
            .GetResult();

        public static void RunSync(this Func<Task> func) => taskFactory
            .StartNew(func)
            .Unwrap()
            .GetAwaiter()
            .GetResult();
    }
}
