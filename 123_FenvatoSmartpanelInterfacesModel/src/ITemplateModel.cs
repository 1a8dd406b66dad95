/*
 * Bundles a search template: description, a policy-origin flag, itinerary legs, search and pricing
 * passengers, pricing modifiers and column visibility. AirSearchAction takes the same list type as
 * AirSearchItinerary.
 */
using System.Collections.Generic;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpanel.Interfaces.Models.Passenger;

namespace Fenvato.Smartpanel.Interfaces.Models
{
    public interface ITemplateModel
    {
        string TemplateDescription { get; set; }
        bool LoadedFromPolicy { get; set; }
        
        #region Air
        List<IAirLegModel> AirSearchItinerary { get; set; }
    
        List<IPassengerModel> AirSearchPassengers { get; set; }
    
        List<IPassengerPricingModel> AirPricingPassengers { get; set; }
    
        IAirPricingModifiersModel AirPricingModifiers { get; set; }

        IColumnsVisibilityModel AirSearchColumnsVisibility { get; set; }

        System.Action<List<IAirLegModel>> AirSearchAction { get; set; }
        #endregion
    }
}
