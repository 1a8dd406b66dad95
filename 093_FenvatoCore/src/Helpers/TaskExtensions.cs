using System;
using System.Threading;
using System.Threading.Tasks;

namespace Fenvato.Core.Helpers
{
    /// <summary>
    /// Extensions for tasks
    /// </summary>
    public static class TaskExtensions
    {
        /// <summary>
        /// Gets the task with supporting cancellation and custom action.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="task">The task.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="cleanupAction">The cleanup action.</param>
        /// <returns></returns>
        public static async Task<T> WithCancellation<T>(this Task<T> task, CancellationToken cancellationToken, Action cleanupAction = null)
        {
            // This source completes only when the token fires; it is raced against the real task.
            TaskCompletionSource<bool> source = new TaskCompletionSource<bool>();

            // Disposing the registration when the block ends stops a later cancellation from
            // touching the source after the task has finished.
            using (CancellationTokenRegistration registration = cancellationToken.Register(state => ((TaskCompletionSource<bool>)state).TrySetResult(true), source))
            {
                if (task != await Task.WhenAny(task, source.Task))
                {
                    // The cleanup runs before the throw; the original task keeps running and is
                    // not awaited here.
                    cleanupAction?.Invoke();

                    throw new OperationCanceledException(cancellationToken);
                }
            }

            // Awaiting the completed task rethrows its own exception or returns its result.
            return await task;
        }

        /// <summary>
        /// Gets the cancellation task.
        /// </summary>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public static Task AsTask(this CancellationToken cancellationToken)
        {
            // Declared dynamic, so the TrySetCanceled call inside the callback is resolved at run
            // time through Microsoft.CSharp.
            dynamic tcs = new TaskCompletionSource<object>();

            // The registration is never disposed, so it lives as long as the token's source does.
            cancellationToken.Register(() => tcs.TrySetCanceled(), useSynchronizationContext: false);

            return tcs.Task;
        }

        /// <summary>
        /// Gets the task result.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="task">The task.</param>
        /// <param name="timeout">The timeout.</param>
        /// <returns></returns>
        public static T GetResult<T>(this Task<T> task, int timeout)
        {
            // Blocks the calling thread. If the delay wins, the completed task is not a Task<T>,
            // so a TimeoutException is thrown; the original task is left running.
            if (!(Task.WhenAny(task, Task.Delay(timeout)).Result is Task<T> completed))
            {
                throw new TimeoutException();
            }

            // .Result wraps any task failure in an AggregateException.
            return completed.Result;
        }
    }
}
