/*
 * Connects to a TCP message bus only when the launch parameters name GDS provider "1P". Init opens
 * the connection and turns each incoming WsSearchMessage into an ActivateWindowEvent published on
 * the UI thread. NewSearchNotify sends a WsNewSearchMessage over the same bus.
 */
using Caliburn.Micro;
using Fenvato.Controls.Events.ViewModelEvents;
using Fenvato.Core.Services;
using Fenvato.Core.Services.Interfaces;
using Fenvato.MessageExchange;
using Fenvato.MessageExchange.MessageTypes;

namespace Fenvato.Controls.Services.MessageExchange
{
    public class MessageBusListenerService : IMessageBusListenerService
    {
        private readonly IEventAggregator eventAggregator;
        private readonly ILaunchParametersService launchParametersService;
        private readonly ILoggingService loggingService;
        private TcpSocketMessageBus tcpMbus;

        public MessageBusListenerService(
            IEventAggregator eventAggregator,
            ILaunchParametersService launchParametersService,
            ILoggingService loggingService)
        {
            this.eventAggregator = eventAggregator;
            this.launchParametersService = launchParametersService;
            this.loggingService = loggingService;
        }

        /// <summary>
        /// Read anew on each call, so Init and NewSearchNotify check the current launch parameters.
        /// </summary>
        private bool IsWorldspanProvider => launchParametersService.LaunchParameters.GdsProvider == "1P";

        public void Init()
        {
            loggingService.LogInfo();

            if (IsWorldspanProvider)
            {
                Init1PMessageProcessing();
            }
        }

        public void NewSearchNotify()
        {
            loggingService.LogInfo();
            if (IsWorldspanProvider)
            {
                // Does nothing when Init has not run or the factory returned null.
                tcpMbus?.Notify(new WsNewSearchMessage());
            }
        }

        private void Init1PMessageProcessing()
        {
            loggingService.LogInfo();
            tcpMbus = TcpSocketMessageBusFactory.GetInstance(MessageBusHost.TmcGuiWorldSpan, MessageBusHost.WorldSpan);
            // The callback may come from a non-UI thread, so the event is marshalled with
            // PublishOnUIThread.
            tcpMbus?.Subscribe<WsSearchMessage>(command =>
            {
                loggingService.LogInfo("ActivateWindowEvent has been PublishOnUIThread");
                eventAggregator.PublishOnUIThread(new ActivateWindowEvent());
            });
        }
    }
}
