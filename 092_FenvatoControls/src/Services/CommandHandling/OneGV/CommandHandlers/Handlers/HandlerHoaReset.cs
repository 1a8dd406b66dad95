/*
 * Handles the reset command by publishing a HotelUnselectedEvent on the UI thread and then
 * reporting success. The command's own fields are not read.
 */
using System;
using System.Threading.Tasks;
using Caliburn.Micro;
using Fenvato.Controls.Events;
using Fenvato.Controls.Events.ViewModelEvents;
using Fenvato.Controls.Models.Terminal;
using Fenvato.Controls.Models.Terminal.Commands1GV;
using Fenvato.Controls.Services.CommandHandling.Common;
using Fenvato.Controls.Services.Data.HotelData.Interfaces;
using Fenvato.DataServices.Helper;
using Fenvato.DataServices.NewSearchBookService.Search;
using Fenvato.Tracking;

namespace Fenvato.Controls.Services.CommandHandling.OneGV.CommandHandlers.Handlers
{
    public class HandlerHoaReset : TerminalCommandHandlerBase<CommandHoaReset>
    {
        private readonly IEventAggregator eventAggregator;

        public HandlerHoaReset(IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
        }

        public override async Task<CommandResult> HandleAsync(CommandHoaReset command)
        {
            // The publish is awaited, so success is returned only after the publish task finishes.
            // If that task faults, the exception comes out of HandleAsync instead of a result.
            await eventAggregator.PublishOnUIThreadAsync(new HotelUnselectedEvent());
            return new CommandResult(CommandResponse.Success);
        }
    }
}
