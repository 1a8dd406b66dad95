/*
 * Declares an internal contract with two operations, each taking an option, fare search criteria
 * and a collection of new air segments.
 */
using System.Collections.ObjectModel;
using Fenvato.Smartpoint.Plugins.AutoBenchmarking.ViewModel;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.AutoBenchmarking.Helper
{
    internal interface IShoppingManager
    {
        void Book(OptionViewModel option, Fenvato.TravelData.Search.AirfareSearchCriteria searchObject, Collection<AirSegment> newSegments);
        /// <summary>
        /// Unlike Book, this also receives the current filed fare quote.
        /// </summary>
        void Rebook(OptionViewModel optionVM, Fenvato.TravelData.Search.AirfareSearchCriteria searchObject, Fenvato.TravelData.AirFiledFareQuote currentFileFareObject, System.Collections.ObjectModel.Collection<Fenvato.TravelData.AirSegment> newSegments);
    }
}
