using System.Threading.Tasks;

namespace Fenvato.Controls.Events.ViewModelEvents.EventExtensions
{
    /// <summary>
    /// An event whose handler reports an answer back to the publisher (see
    /// <see cref="EventAggregatorResultExtensions.PublishOnUiThreadWithResult{TResult}"/>). The
    /// first answer set is the one the publisher gets.
    /// </summary>
    public abstract class ViewModelEventWithResult<TResult> : IControlEvent
    {
        private readonly TaskCompletionSource<TResult> result = new TaskCompletionSource<TResult>();

        /// <summary>Completes once a handler has set the answer.</summary>
        public Task<TResult> Result => result.Task;

        public void SetResult(TResult value)
        {
            result.TrySetResult(value);
        }
    }
}
