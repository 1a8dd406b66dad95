/*
 * Forwards a currency change to the hotels grid. command.Parameters goes unchanged into a
 * HotelsGridSetCurrencyEvent published on the UI thread, and the CommandResponse awaited from that
 * publish becomes the command result. No length or format check is made here, so the returned
 * response alone decides between success and an error.
 */
using System.Threading.Tasks;
using Caliburn.Micro;
using Fenvato.Controls.Models.Terminal;
using Fenvato.Controls.Services.CommandHandling.Common;
using Fenvato.Controls.Events.ViewModelEvents.EventExtensions;
using Fenvato.Controls.Models.Terminal.Commands1GV;
using Fenvato.Controls.Events.ViewModelEvents;

namespace Fenvato.Controls.Services.CommandHandling.OneGV.CommandHandlers.Handlers
{
    public class HandlerHoaChangeCurrency : TerminalCommandHandlerBase<CommandHoaChangeCurrency>
    {
        private readonly IEventAggregator eventAggregator;
        
        public HandlerHoaChangeCurrency(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
        }

        public override async Task<CommandResult> HandleAsync(CommandHoaChangeCurrency command)
        {
            CommandResponse response = await eventAggregator.PublishOnUiThreadWithResult<CommandResponse>(
                new HotelsGridSetCurrencyEvent(command.Parameters));

            return new CommandResult(response);
        }
    }
}
