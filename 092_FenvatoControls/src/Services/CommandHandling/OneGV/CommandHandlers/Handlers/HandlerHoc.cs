/*
 * Selects a hotel by its line number. The parameters are parsed as an integer and sent in a
 * SelectHotelByLineNumberEvent on the UI thread, and the awaited CommandResponse is returned as
 * is.
 */
using System.Threading.Tasks;
using Caliburn.Micro;
using Fenvato.Controls.Events.ViewModelEvents;
using Fenvato.Controls.Models.Terminal;
using Fenvato.Controls.Models.Terminal.Commands1GV;
using Fenvato.Controls.Services.CommandHandling.Common;
using Fenvato.Controls.Events.ViewModelEvents.EventExtensions;

namespace Fenvato.Controls.Services.CommandHandling.OneGV.CommandHandlers.Handlers
{
    public class HandlerHoc : TerminalCommandHandlerBase<CommandHoc>
    {
        private readonly IEventAggregator eventAggregator;

        public HandlerHoc(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
        }

        public override async Task<CommandResult> HandleAsync(CommandHoc command)
        {
            // Any int passes, including 0 or a negative value. "7" gives 7, while "7A" or an empty
            // string makes the command return ParametersAreInvalid without publishing anything.
            bool parseSucceeded = int.TryParse(command.Parameters, out int lineNumber);

            if (!parseSucceeded)
            {
                return new CommandResult(CommandResponse.ParametersAreInvalid);
            }

            CommandResponse response = await eventAggregator.PublishOnUiThreadWithResult<CommandResponse>(
                new SelectHotelByLineNumberEvent(lineNumber));
            return new CommandResult(response);
        }
    }
}
