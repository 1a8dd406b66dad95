/*
 * Pushes a booking's success message to the MessageBusHost.TmcGui host over a socket message bus,
 * and logs rather than propagates any failure.
 */
using Fenvato.Core.Interfaces;
using Fenvato.Core.Interfaces.Models;
using Fenvato.MessageExchange;
using Fenvato.MessageExchange.MessageTypes;
using Fenvato.Core.Services;

namespace Fenvato.DataServices.NewSearchBookService.Book
{
	public class BookingNotifyService :  IBookingNotifyService
	{
		private readonly ILoggingService loggingService;

		public BookingNotifyService(ILoggingService loggingService)
		{
			this.loggingService = loggingService;
		}

		public void Notify(IBookingResult bookingResult, IBookingInfo bookingInfo)
		{
			loggingService.LogInfo();

			// A failed lookup, cast or send is logged and swallowed, so the caller never sees it;
			// a null bus skips sending.
			try
			{
				var messageBus = (MessageBus)TcpSocketMessageBusFactory.GetInstance(MessageBusHost.TmcGui, MessageBusHost.GdListener, loggingService);
				messageBus?.Notify(new TmcGuiBookingMessage
				{
					SuccessMessage = bookingResult.SuccessMessage
				});
			}
			catch (System.Exception exception)
			{
				loggingService.LogError(exception);
			}
		}
	}
}
