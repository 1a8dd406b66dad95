/*
 * Selects a rate column for the selected hotel. The parameters must parse as an unsigned number, a
 * hotel must be selected and present in the search service's loaded hotels, and the number must
 * fall within that hotel's first rate list. Only then is a SelectRateLineEvent published and its
 * awaited response returned.
 */
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Fenvato.Controls.Events.ViewModelEvents;
using Fenvato.Controls.Models.Terminal;
using Fenvato.Controls.Models.Terminal.Commands1GV;
using Fenvato.Controls.Services.CommandHandling.Common;
using Fenvato.Controls.Services.Data.HotelData.Interfaces;
using Fenvato.DataServices.NewSearchBookService.Search;
using Fenvato.Controls.Events.ViewModelEvents.EventExtensions;

namespace Fenvato.Controls.Services.CommandHandling.OneGV.CommandHandlers.Handlers
{
    public class HandlerHov : TerminalCommandHandlerBase<CommandHov>
    {
        private readonly IEventAggregator eventAggregator;
        private readonly IHotelDataService hotelDataService;
        private readonly ISearchService searchService;

        public HandlerHov(IEventAggregator eventAggregator, IHotelDataService hotelDataService, ISearchService searchService)
        {
            this.eventAggregator = eventAggregator;
            this.hotelDataService = hotelDataService;
            this.searchService = searchService;
        }

        public override async Task<CommandResult> HandleAsync(CommandHov command)
        {
            // Unsigned parsing rejects negative numbers, so "-2" fails here with
            // InvalidRateSelectionContext and never reaches the range check.
            bool parseSucceeded = uint.TryParse(command.Parameters, out uint columnNumber);
            
            if (!parseSucceeded)
            {
                return new CommandResult(CommandResponse.InvalidRateSelectionContext);
            }

            if (hotelDataService.SelectedHotel == null)
            {
                return new CommandResult(CommandResponse.InvalidRateSelectionContext);
            }

            var key = hotelDataService.SelectedHotel.HotelIdentifier;
            // A null LoadedHotels and a missing key both make the comparison differ from true.
            if (searchService.LoadedHotels?.ContainsKey(key) != true)
            {
                return new CommandResult(CommandResponse.InvalidRateSelectionContext);
            }

            // Only the first entry of RatesByCurrency is used to count the available columns.
            var rateList = searchService.LoadedHotels[key]
                                        .RatesByCurrency.FirstOrDefault()
                                        .Value;
            
            // Columns are one-based. With three rates, 1 to 3 pass, while 0 and 4 return
            // InvalidColumnRequested.
            if (rateList == null || 
                rateList.Count == 0 ||
                columnNumber > rateList.Count ||
                columnNumber == 0)
            {
                return new CommandResult(CommandResponse.InvalidColumnRequested);
            }
            
            // The cast cannot overflow, because columnNumber is at most rateList.Count.
            CommandResponse response = await eventAggregator.PublishOnUiThreadWithResult<CommandResponse>(
                new SelectRateLineEvent((int)columnNumber, false));
            
            return new CommandResult(response);
        }
    }
}
