using System.Threading.Tasks;
using Caliburn.Micro;
using Fenvato.Controls.Events;
using Fenvato.Controls.Events.ViewModelEvents;
using Fenvato.Controls.Events.ViewModelEvents.EventExtensions;
using Fenvato.Controls.Models;
using Fenvato.Controls.Models.Terminal;
using Fenvato.Controls.ViewModels;
using Fenvato.Core.Domain;
using Fenvato.DataServices.LaunchParameters;
using Fenvato.HotelRetail.Logging;
using Xunit;

namespace Fenvato.Tests.Controls
{
    /// <summary>
    /// The hotel screens talk through the Caliburn event aggregator: a view model subscribes in
    /// its constructor and handles the events published by the others and by the terminal
    /// command handlers. No WPF type is touched: without a UI thread, publishing runs on the
    /// calling thread.
    /// </summary>
    public class ControlsEventFlowTests
    {
        [Fact]
        public void PublishedSearchStartReachesTripQuotesViewModel()
        {
            var eventAggregator = new EventAggregator();
            var tripQuotes = new TripQuotesViewModel(eventAggregator, null, null, null, new LoggingService());

            eventAggregator.PublishOnUIThread(new OpenTripQuotesEvent());
            Assert.True(tripQuotes.IsVisible);

            // A new hotel search closes the trip quotes.
            eventAggregator.PublishOnUIThread(new HotelsSearchStartedEvent());
            Assert.False(tripQuotes.IsVisible);
        }

        [Fact]
        public void HotelSelectedBeforeTheTerminalIsRegisteredLeavesNoCommand()
        {
            var eventAggregator = new EventAggregator();
            var terminal = new TerminalViewModel(null, null, null, eventAggregator, null, null, new LaunchParametersService(), null, null, new LoggingService(), null);

            eventAggregator.PublishOnUIThread(new HotelSelectedEvent(new HotelIdentifier("HI", "12345")));
            Assert.Null(terminal.LastEnteredCommand);
        }

        [Fact]
        public async Task RateLineSelectionIsAnsweredByTheRatesList()
        {
            var eventAggregator = new EventAggregator();
            var rates = new RatesViewModel(eventAggregator, null, null, null, null, null, new LoggingService());
            rates.DisplayedRates.Add(new RateInfoDisplayModel { LineNumber = 1, RatePlanType = "RAC" });
            rates.DisplayedRates.Add(new RateInfoDisplayModel { LineNumber = 2, RatePlanType = "CORP" });

            // The terminal's rate line command publishes the line and waits for the list's answer.
            CommandResponse shown = await eventAggregator.PublishOnUiThreadWithResult(new SelectRateLineEvent(2));
            Assert.Equal(CommandResponse.Success, shown);
            Assert.Equal("CORP", rates.SelectedRate.RatePlanType);

            CommandResponse missing = await eventAggregator.PublishOnUiThreadWithResult(new SelectRateLineEvent(7));
            Assert.Equal(CommandResponse.InvalidMessageFormat, missing);
            Assert.Null(rates.SelectedRate);
        }
    }
}
