namespace Fenvato.Smartpoint.FocalpointShopping.Module.SharedServices.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Input;
    using Fenvato.MvvmHelper;
    using Fenvato.Smartpoint.CommonLibrary.Shopping;
    using Fenvato.Smartpoint.Controls;
    using Fenvato.Smartpoint.Enterprise.Helpers;
    using Fenvato.Smartpoint.Helpers.Core;
    using Fenvato.Smartpoint.Helpers.PNR;
    using Fenvato.Smartpoint.Helpers.UI;
    using Fenvato.Smartpoint.Plugins.FocalpointShopping.Helpers;
    using Fenvato.Smartpoint.Plugins.FocalpointShopping.ViewModels;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Air.Shopping;
    using Fenvato.TravelData.Factory;

    /// <summary>
    /// One option line of a shopping result, with its actions: book the option's itinerary, rebook
    /// the booked itinerary onto it, or add it to the trip quotes (wish list).
    /// </summary>
    public class ShoppingOptionViewModel : ShoppingOptionViewModelBase
    {
        private const string SellAirSegmentsCommand = "SellAirSegments";
        private const string AddToWishlistPluginCommand = "AddFlightShopOptionToWhislistCommand";
        private const string RefreshBookingFileCommand = "REFRESHBOOKINGFILE";

        private readonly int itineraryIndex;
        private ICommand bookCommand;
        private ICommand rebookCommand;
        private ICommand addToWishlistCommand;

        /// <summary>
        /// The line shows the itinerary <paramref name="itineraryIndex"/> of
        /// <paramref name="shopOption"/>; <paramref name="isUnbookedRequest"/> tells that the
        /// search was not made for a booked itinerary.
        /// </summary>
        public ShoppingOptionViewModel(FlightShopOption shopOption, bool isUnbookedRequest, bool isMoreDisplay, bool isBestBuyDisplay, int itineraryIndex, int lineNumber, bool isSameDayFlights, bool twoFSInTEControl)
        {
            this.ShopOption = shopOption;
            this.IsUnbookedRequest = isUnbookedRequest;
            this.itineraryIndex = itineraryIndex;

            if (shopOption != null && itineraryIndex < shopOption.ItineraryOptions.Count)
            {
                foreach (FlightGroup group in shopOption.ItineraryOptions[itineraryIndex])
                {
                    foreach (AirSegment segment in group)
                    {
                        this.SegmentList.Add(new ShoppingSegmentHelper(segment));
                    }
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the search was made without a booked itinerary.
        /// </summary>
        public bool IsUnbookedRequest { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the option can be booked.
        /// </summary>
        public bool IsBookLinkVisible => this.ShopOption != null && this.ShopOption.AllowBook;

        /// <summary>
        /// Gets a value indicating whether the booked itinerary can be rebooked onto the option:
        /// only for a search made for a booked itinerary.
        /// </summary>
        public bool IsRebookLinkVisible => !this.IsUnbookedRequest && this.ShopOption != null && this.ShopOption.AllowRebook;

        /// <summary>
        /// Gets a value indicating whether the trip quotes are available for the current pseudo
        /// city, so the option can be added to them.
        /// </summary>
        public bool IsTripQuotesLoaded => TenantHelper.Instance.IsTripQuotesAuthorized();

        /// <summary>
        /// Gets the command that sells the option's flights on the current terminal and files
        /// its fare.
        /// </summary>
        public ICommand BookCommand => this.bookCommand ?? (this.bookCommand = new RelayCommand(o => this.Book(false)));

        /// <summary>
        /// Gets the command that replaces the booked air segments by the option's flights and
        /// files its fare.
        /// </summary>
        public ICommand RebookCommand => this.rebookCommand ?? (this.rebookCommand = new RelayCommand(o => this.Book(true)));

        /// <summary>
        /// Gets the command that hands the option, with its book and rebook actions, to the trip
        /// quotes (wish list) plug-in.
        /// </summary>
        public ICommand AddToWishlistCommand => this.addToWishlistCommand ?? (this.addToWishlistCommand = new RelayCommand(o => this.AddToWishlist()));

        private Collection<AirSegment> Segments => new Collection<AirSegment>(this.SegmentList.Select(s => s.Segment).ToList());

        private void AddToWishlist()
        {
            var parameters = new Dictionary<string, object>
            {
                { "ShopOption", this.ShopOption },
                { "BookActions", new List<Tuple<string, ICommand>> { new Tuple<string, ICommand>("Book", this.BookCommand) } },
                { "RebookActions", new List<Tuple<string, ICommand>> { new Tuple<string, ICommand>("Rebook", this.RebookCommand) } },
                { "ItineraryIndex", this.itineraryIndex }
            };

            CoreHelper.Instance.InvokePluginCommand(AddToWishlistPluginCommand, parameters, null);
        }

        /// <summary>
        /// Sells the flights (a rebook first cancels the booked air segments in the same host
        /// transaction) and, when that succeeded, files the fare of the option's search. Failures
        /// are shown in the terminal.
        /// </summary>
        protected virtual void Book(bool rebook)
        {
            TEControl terminal = UIHelper.Instance.CurrentTEControl;
            int numberOfSeats = this.ShopOption.OriginalSearchParameters.Routing[0].NumberOfPassengers;

            try
            {
                bool sold;
                if (rebook)
                {
                    BookingFile bookingFile = PnrHelper.Instance.GetCurrentBookingFile(terminal.Connection);
                    var existingItinerary = new Collection<AirSegment>(bookingFile?.AirSegments.ToList() ?? new List<AirSegment>());
                    BookingFileResponse response = terminal.Connection.CommunicationFactory.RebookCancelSegments(existingItinerary, this.Segments, numberOfSeats, null);
                    sold = response.Successful;
                    this.ShowMessages(response.ErrorMessages, terminal);
                }
                else
                {
                    var parameters = new Dictionary<string, object>
                    {
                        { "Terminal", terminal },
                        { "Segments", this.Segments },
                        { "NumberOfSeats", numberOfSeats },
                        { "DisplayResults", true }
                    };

                    Dictionary<string, object> results = CoreHelper.Instance.InvokePluginCommand(SellAirSegmentsCommand, parameters, null);
                    sold = results != null && results.ContainsKey("SellSuccess") && (bool)results["SellSuccess"];
                    if (results != null && results.ContainsKey("ExceptionMessage") && !string.IsNullOrEmpty(results["ExceptionMessage"] as string))
                    {
                        UIHelper.Instance.AddMessageInTerminal(results["ExceptionMessage"].ToString(), terminal, true);
                    }
                }

                if (sold)
                {
                    var factory = (SessionedCommunicationFactory)terminal.Connection.CommunicationFactory;
                    BookingFileResponse filing = factory.FileFare(this.ShopOption.OriginalSearchParameters);
                    this.ShowMessages(filing.InformationMessages, terminal);
                    this.ShowMessages(filing.ErrorMessages, terminal);
                    CoreHelper.Instance.InvokePluginCommand(RefreshBookingFileCommand, new Dictionary<string, object>(), null);
                }
            }
            catch (Exception ex)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogError(ex, ex.Message);
                UIHelper.Instance.AddMessageInTerminal(ex.Message, terminal, true);
            }
        }

        private void ShowMessages(IEnumerable<string> messages, TEControl terminal)
        {
            foreach (string message in messages ?? Enumerable.Empty<string>())
            {
                UIHelper.Instance.AddMessageInTerminal(message, terminal, true);
            }
        }
    }
}
