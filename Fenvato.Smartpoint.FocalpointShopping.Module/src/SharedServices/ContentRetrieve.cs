/*
 * Connects the host's own low fare search to the shopping base class. Search sends the request
 * held by the base class through the current terminal's connection and stores the response.
 * DoIGetLine claims the option lines that no named content factory produced, and GetSpanLine wraps
 * each one in this module's option view model. The remaining overrides add nothing, and GetStyle
 * returns an empty dictionary, so no extra styles are supplied.
 */
namespace Fenvato.Smartpoint.FocalpointShopping.Module.SharedServices
{
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Documents;
    using Fenvato.Smartpoint.Helpers.UI;
    using Fenvato.Smartpoint.Plugins.FocalpointShopping;
    using Fenvato.Smartpoint.Plugins.FocalpointShopping.ViewModels;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Domain.Common;
    using Fenvato.TravelData.Search;
    using FlightShopOption = Fenvato.Smartpoint.CommonLibrary.Shopping.FlightShopOption;

    /// <summary>
    /// The shared services (host) shopping module: it runs the low fare search on the current
    /// terminal's connection, as the shopping screen does, and draws the host's option lines,
    /// which book and rebook themselves.
    /// </summary>
    public class ContentRetrieve : BaseShoppingAvail
    {
        public override void Search()
        {
            // The result is cast to LowCostFareResponse; a result of any other type makes the cast
            // throw InvalidCastException.
            this.Response = (LowCostFareResponse)UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory.GetLowCostFares(this.Request);
        }

        /// <summary>The host's options are those of no other content factory.</summary>
        public override bool DoIGetLine(FlightShopOption shopOption, int lineNumber, string factory)
        {
            // A null or empty factory name marks an option from the host; lines from named
            // factories are left to their own modules.
            return string.IsNullOrEmpty(factory);
        }

        public override ShoppingOptionViewModelBase GetSpanLine(FlightShopOption shopOption, bool isUnbookedRequest, bool isMoreDisplay, bool isBestBuyDisplay, int itineraryIndex, int lineNumber, bool isSameDayFlights, bool twoFSInTEControl)
        {
            // Every flag and index is passed through unchanged, and this module's concrete view
            // model is returned as the base type.
            return new ViewModels.ShoppingOptionViewModel(shopOption, isUnbookedRequest, isMoreDisplay, isBestBuyDisplay, itineraryIndex, lineNumber, isSameDayFlights, twoFSInTEControl);
        }

        // The host's lines carry their own actions, content, header and footer, and book and
        // rebook through their own commands.
        public override void AddActions(ShoppingOptionViewModelBase viewModelBase)
        {
        }

        public override void AddButtonsInBrandedFares(ShoppingOptionViewModelBase viewModelBase)
        {
        }

        public override void AddAdditionalContent(ShoppingOptionViewModelBase viewModelBase)
        {
        }

        public override void RenderHeader(ref Span header)
        {
        }

        public override void RenderFooter(ref Span footer)
        {
        }

        public override ResourceDictionary GetStyle()
        {
            return new ResourceDictionary();
        }

        public override void DoIBook(Collection<AirSegment> collection, AirfareQuote airfareQuoteData, AirfareSearchCriteria airfareSearchCriteria, Collection<AirSegment> existingItineraryData, string factoryNameData, Amount fareAmountData)
        {
        }

        /// <summary>
        /// The two DoIRebook overloads differ only in the host tokens, and both are empty here.
        /// </summary>
        public override void DoIRebook(Collection<AirSegment> collection, AirfareQuote airfareQuoteData, AirfareSearchCriteria airfareSearchCriteria, Collection<AirSegment> existingItineraryData, bool isBestBuyOptionData, Collection<TravelData.Air.Shopping.FlightGroupCollection> itineraryOptionsData, string factoryNameData, int itiniraryIndexData, Amount fareAmountData, bool isForceFareData, ReadOnlyCollection<HostToken> hostTokens)
        {
        }

        public override void DoIRebook(Collection<AirSegment> collection, AirfareQuote airfareQuoteData, AirfareSearchCriteria airfareSearchCriteria, Collection<AirSegment> existingItineraryData, bool isBestBuyOptionData, Collection<TravelData.Air.Shopping.FlightGroupCollection> itineraryOptionsData, string factoryNameData, int itiniraryIndexData, Amount fareAmountData, bool isForceFareData)
        {
        }
    }
}
