/*
 * Collects menu items from registered callbacks and puts them on air shopping results as a single
 * toolbar action. When a shopping option view model is prepared, AddActions calls every callback
 * in the shared Plugin.FuncsDocumentsList and wraps the combined items in a
 * DocumentOptionsViewModel. DoIGetLine claims a line only when the factory name matches this
 * instance's Factory. The other booking, search, rendering and styling overrides return nothing or
 * do nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Fenvato.Smartpoint.CommonLibrary;
using Fenvato.Smartpoint.CommonLibrary.Shopping;
using Fenvato.Smartpoint.Plugins.FocalpointShopping;
using Fenvato.Smartpoint.Plugins.FocalpointShopping.ViewModels;
using Fenvato.Smartpoint.Plugins.MenuItemInjector.ViewModels;
using Fenvato.TravelData;
using Fenvato.TravelData.Air.Shopping;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Search;
using FlightGroupCollection = Fenvato.TravelData.Air.Shopping.FlightGroupCollection;
using FlightShopOption = Fenvato.Smartpoint.CommonLibrary.Shopping.FlightShopOption;

namespace Fenvato.Smartpoint.Plugins.MenuItemInjector
{
    public class ContentRetrieveAir : BaseShoppingAvail
    {
        public delegate void DlgDocumentConfiguration();

        public bool firstLoad = false;
        /// <summary>
        /// Each callback receives the same view model and returns its own items, so all registered
        /// callbacks feed one shared toolbar entry.
        /// </summary>
        public override void AddActions(ShoppingOptionViewModelBase viewModelBase)
        {
            var list = new List<MenuItem>();

            // Items keep the order in which callbacks were registered: for callbacks A and B
            // returning [a1] and [b1, b2], the list is [a1, b1, b2].
            Plugin.FuncsDocumentsList.ForEach(e => list.AddRange(e(viewModelBase)));

            // With no callbacks, or only empty results, no toolbar entry is added, so the result
            // shows no link.
            if (list.Any())
            {
                viewModelBase.CustomActionToolbar.Add(new DocumentOptionsViewModel(list)
                {
                    LinkText = Properties.NonLocalizableResources.PNR_LINK_TEXT
                });
            }
        }
        /// <summary>
        /// The branded-fare, additional-content, header and footer hooks return at once, so this
        /// class adds only the toolbar action to a result.
        /// </summary>
        public override void AddButtonsInBrandedFares(ShoppingOptionViewModelBase viewModelBase)
        {
            return;
        }
        public override void AddAdditionalContent(ShoppingOptionViewModelBase viewModelBase)
        {
            return;
        }
        /// <summary>
        /// The shop option and line number are ignored and the factory names are compared without
        /// regard to case, so a Factory of "AIR" matches "air".
        /// </summary>
        public override bool DoIGetLine(FlightShopOption shopOption, int lineNumber, string factory)
        {
            return Factory.Equals(factory, StringComparison.InvariantCultureIgnoreCase);
        }
        public override void RenderFooter(ref Span footer)
        {
            return;
        }
        public override void RenderHeader(ref Span header)
        {
            return;
        }
        public override void DoIBook(Collection<AirSegment> collection, AirfareQuote airfareQuoteData, AirfareSearchCriteria airfareSearchCriteria, Collection<AirSegment> existingItineraryData, string factoryNameData, Amount fareAmountData)
        {
        }
        public override void DoIRebook(Collection<AirSegment> collection, AirfareQuote airfareQuoteData, AirfareSearchCriteria airfareSearchCriteria, Collection<AirSegment> existingItineraryData, bool isBestBuyOptionData, Collection<FlightGroupCollection> ItineraryOptionsData, string factoryNameData, int itiniraryIndexData, Amount fareAmountData, bool isForceFareData, ReadOnlyCollection<HostToken> hostTokens)
        {
        }
        public override void DoIRebook(Collection<AirSegment> collection, AirfareQuote airfareQuoteData, AirfareSearchCriteria airfareSearchCriteria, Collection<AirSegment> existingItineraryData, bool isBestBuyOptionData, Collection<FlightGroupCollection> itineraryOptionsData, string factoryNameData, int itiniraryIndexData, Amount fareAmountData, bool isForceFareData)
        {
        }

        /// <summary>
        /// Returns null rather than building a line view model.
        /// </summary>
        public override ShoppingOptionViewModelBase GetSpanLine(FlightShopOption shopOption, bool isUnbookedRequest, bool isMoreDisplay, bool isBestBuyDisplay, int itineraryIndex, int lineNumber, bool isSameDayFlights, bool twoFSInTEControl)
        {
            return null;
        }
        public override ResourceDictionary GetStyle()
        {
            return new ResourceDictionary();
        }

        public override void Search()
        {
            
        }
    }
}
