using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.DocumentationLibrary;
using Fenvato.Smartpoint.CommonLibrary.Shopping;
using Fenvato.Smartpoint.FocalpointShopping.Module.SharedServices.ViewModels;
using Fenvato.Smartpoint.Plugins.AutoBenchmarking.ViewModel;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;

namespace Fenvato.Smartpoint.Plugins.AutoBenchmarking.Helper
{
    /// <summary>
    /// Books or rebooks an option of the Fare Reporting window as the shopping screen does: the
    /// option becomes a shopping option line whose book or rebook action sells its flights and
    /// files the fare of its search.
    /// </summary>
    internal class ShoppingManager : IShoppingManager
    {
        public void Book(OptionViewModel option, AirfareSearchCriteria searchObject, Collection<AirSegment> newSegments)
        {
            OptionLine(option, searchObject, option.OptionModel.Passengers, newSegments).BookCommand.Execute(null);
        }

        /// <summary>The rebooked fare is filed for the passengers of the filed fare it replaces.</summary>
        public void Rebook(OptionViewModel optionVM, AirfareSearchCriteria searchObject, AirFiledFareQuote currentFileFareObject, Collection<AirSegment> newSegments)
        {
            var passengers = new Collection<Person>(currentFileFareObject.AdditionalPassengerInformation.Select(p => p.Passenger).ToList());
            OptionLine(optionVM, searchObject, passengers, newSegments).RebookCommand.Execute(null);
        }

        private static ShoppingOptionViewModel OptionLine(OptionViewModel option, AirfareSearchCriteria searchObject, Collection<Person> passengers, Collection<AirSegment> segments)
        {
            var search = DocumentationHelper.ConvertToLowCostFareSearch(searchObject, segments, new Collection<Person>(passengers));
            var shopOption = new FlightShopOption(search, option.OptionModel.AirFareQuote, null, segments, string.Empty, true);
            return new ShoppingOptionViewModel(shopOption, false, false, false, 0, 1, false, false);
        }
    }
}
