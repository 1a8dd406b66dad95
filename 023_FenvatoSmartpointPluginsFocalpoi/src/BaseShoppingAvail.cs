namespace Fenvato.Smartpoint.Plugins.FocalpointShopping
{
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Documents;
    using Fenvato.Smartpoint.Plugins.FocalpointShopping.ViewModels;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Domain.Common;
    using Fenvato.TravelData.Search;

    /// <summary>
    /// A shopping content extension (module): it runs the low fare search of its source
    /// (<see cref="Request"/> in, <see cref="Response"/> out), says which option lines it draws,
    /// adds its own actions and content to the lines, and books or rebooks the options of its
    /// source. The extensions work on the shared shopping option and flight groups
    /// (CommonLibrary.Shopping, TravelData.Air.Shopping), not on this plug-in's own.
    /// </summary>
    public abstract class BaseShoppingAvail
    {
        /// <summary>
        /// Gets or sets the name of the content factory (source) the extension serves.
        /// </summary>
        public string Factory { get; set; }

        /// <summary>
        /// Gets or sets the search the extension runs.
        /// </summary>
        public LowCostFareSearch Request { get; set; }

        /// <summary>
        /// Gets or sets the answer of the last search; null when there is none.
        /// </summary>
        public LowCostFareResponse Response { get; set; }

        public abstract void Search();

        public abstract void AddActions(ShoppingOptionViewModelBase viewModelBase);

        public abstract void AddButtonsInBrandedFares(ShoppingOptionViewModelBase viewModelBase);

        public abstract void AddAdditionalContent(ShoppingOptionViewModelBase viewModelBase);

        public abstract bool DoIGetLine(CommonLibrary.Shopping.FlightShopOption shopOption, int lineNumber, string factory);

        public abstract ShoppingOptionViewModelBase GetSpanLine(CommonLibrary.Shopping.FlightShopOption shopOption, bool isUnbookedRequest, bool isMoreDisplay, bool isBestBuyDisplay, int itineraryIndex, int lineNumber, bool isSameDayFlights, bool twoFSInTEControl);

        public abstract void RenderHeader(ref Span header);

        public abstract void RenderFooter(ref Span footer);

        public abstract ResourceDictionary GetStyle();

        public abstract void DoIBook(Collection<AirSegment> collection, AirfareQuote airfareQuoteData, AirfareSearchCriteria airfareSearchCriteria, Collection<AirSegment> existingItineraryData, string factoryNameData, Amount fareAmountData);

        public abstract void DoIRebook(Collection<AirSegment> collection, AirfareQuote airfareQuoteData, AirfareSearchCriteria airfareSearchCriteria, Collection<AirSegment> existingItineraryData, bool isBestBuyOptionData, Collection<TravelData.Air.Shopping.FlightGroupCollection> itineraryOptionsData, string factoryNameData, int itiniraryIndexData, Amount fareAmountData, bool isForceFareData, ReadOnlyCollection<HostToken> hostTokens);

        public abstract void DoIRebook(Collection<AirSegment> collection, AirfareQuote airfareQuoteData, AirfareSearchCriteria airfareSearchCriteria, Collection<AirSegment> existingItineraryData, bool isBestBuyOptionData, Collection<TravelData.Air.Shopping.FlightGroupCollection> itineraryOptionsData, string factoryNameData, int itiniraryIndexData, Amount fareAmountData, bool isForceFareData);
    }
}
