using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.Smartpoint.Plugins.FareQuoteDisplay.ViewModel;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.Plugins.FareQuoteDisplay.Model
{
    /// <summary>
    /// What a fare quote display module (such as the standard module) supplies: the whole reply
    /// of a fare quote entry, the branded-fare screen model built from its lines, and the buttons
    /// the module adds to that screen.
    /// </summary>
    public abstract class BaseFareQuoteDisplay
    {
        public abstract void AddButtonsInBrandedFares(FareQuoteBrandedFareScreenViewModel viewModelBase);

        public abstract FareQuoteBrandedFareScreenViewModel GetFareQuoteBrandedFareScreenViewModel(List<string> terminalLines, string terminalCommand);

        public abstract ReadOnlyCollection<string> GetAllLinesFromResponse(SessionedCommunicationFactory factory, string terminalEntry);
    }
}
