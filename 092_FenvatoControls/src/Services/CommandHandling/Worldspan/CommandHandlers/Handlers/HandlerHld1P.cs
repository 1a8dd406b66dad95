/*
 * Moves the hotels grid one page forward by publishing a navigation event and waiting for the UI
 * handler. The handler's response is discarded, and the command always reports Success.
 */
namespace Fenvato.Controls.Services.CommandHandling.Worldspan.CommandHandlers.Handlers
{
	using System.Threading.Tasks;

	using Fenvato.Controls.Events;
	using Fenvato.Controls.Events.ViewModelEvents;
	using Fenvato.Controls.Events.ViewModelEvents.EventExtensions;
	using Fenvato.Controls.Models.Terminal;
	using Fenvato.Controls.Models.Terminal.Commands1P;
	using Fenvato.Controls.Services.CommandHandling.Common;

	using global::Caliburn.Micro;

	public class HandlerHld1P : TerminalCommandHandlerBase<CommandHld1P>
	{
		private readonly IEventAggregator eventAggregator;

		public HandlerHld1P(IEventAggregator eventAggregator)
		{
			this.eventAggregator = eventAggregator;
		}

		public override async Task<CommandResult> HandleAsync(CommandHld1P command)
		{
			// Awaiting keeps the command from finishing before the page change has been handled.
			await this.eventAggregator.PublishOnUiThreadWithResult(new HotelsGridNavigationEvent(NavigationDirection.PageNext));
			return new CommandResult(CommandResponse.Success);
		}
	}
}
