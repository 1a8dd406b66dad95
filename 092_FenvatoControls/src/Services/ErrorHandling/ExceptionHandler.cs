using System;
using Caliburn.Micro;
using Fenvato.Controls.Events;
using Fenvato.Core.Interfaces;

namespace Fenvato.Controls.Services.ErrorHandling
{
    /// <summary>
    /// Reports the failures the hotel clients hand over: the message goes to the Smartpoint
    /// terminal (through the host's handler, when it gave one) and, as a host error, to the
    /// screens, whose terminal shows it.
    /// </summary>
    public class ExceptionHandler : IExceptionHandler
    {
        private readonly Action<string> smartpointTerminalMessageHandler;
        private readonly IEventAggregator eventAggregator;

        public ExceptionHandler(Action<string> smartpointTerminalMessageHandler, IEventAggregator eventAggregator)
        {
            this.smartpointTerminalMessageHandler = smartpointTerminalMessageHandler;
            this.eventAggregator = eventAggregator;
        }

        /// <summary>True when the failure was reported; a null one is not.</summary>
        public bool Handle(Exception exception)
        {
            if (exception == null)
            {
                return false;
            }

            smartpointTerminalMessageHandler?.Invoke(exception.Message);
            eventAggregator?.PublishOnUIThread(new HostErrorEvent(exception.Message, exception));
            return true;
        }
    }
}
