using System.Threading.Tasks;
using Caliburn.Micro;

namespace Fenvato.Controls.Events.ViewModelEvents.EventExtensions
{
    public static class EventAggregatorResultExtensions
    {
        /// <summary>
        /// Publishes the event on the UI thread and gives the answer its handler sets. When the
        /// handlers (and the tasks of IHandleWithTask handlers) have finished without setting an
        /// answer, the default value is given.
        /// </summary>
        public static async Task<TResult> PublishOnUiThreadWithResult<TResult>(
            this IEventAggregator eventAggregator,
            ViewModelEventWithResult<TResult> message)
        {
            Task handled = eventAggregator.PublishOnUIThreadAsync(message);

            if (await Task.WhenAny(message.Result, handled) == handled)
            {
                // A failed handler is reported to the publisher.
                await handled;
            }

            return message.Result.IsCompleted ? message.Result.Result : default(TResult);
        }
    }
}
