/*
 * Passes the whole help command text to the direct command service and reports Success whatever
 * that call yields, since nothing from it is used. An exception thrown by the service still
 * propagates to the caller.
 */
namespace Fenvato.Controls.Services.CommandHandling.Worldspan.CommandHandlers.Handlers
{
	using System.Threading.Tasks;

	using Fenvato.Controls.Models.Terminal;
	using Fenvato.Controls.Models.Terminal.Commands1P;
	using Fenvato.Controls.Services.CommandHandling.Common;
	using Fenvato.Controls.Services.CommandHandling.Worldspan.DirectCommand;

	public class HandlerHelp1P : TerminalCommandHandlerBase<CommandHelp1P>
	{
		private readonly IDirectCommandService directCommandService;

		public HandlerHelp1P(IDirectCommandService directCommandService)
		{
			this.directCommandService = directCommandService;
		}

		public override async Task<CommandResult> HandleAsync(CommandHelp1P command)
		{
			this.directCommandService.GetDirectCommandResponse(command.CommandText);
			return new CommandResult(CommandResponse.Success);
		}
	}
}
