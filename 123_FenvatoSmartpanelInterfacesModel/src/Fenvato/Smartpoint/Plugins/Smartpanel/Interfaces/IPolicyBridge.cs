/*
 * Applies policy data to search inputs. The air, hotel and car setters receive, in turn, the
 * current itinerary with its Gds, default rate access codes, or a pick-up city.
 * SetPoliciesIntoTemplate fills an ITemplateModel for a Gds. Rail cards and the provider code are
 * returned.
 */
using System.Collections.Generic;
using Fenvato.Smartpanel.Interfaces.Models;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpanel.Interfaces.Models.Rail;
using Fenvato.Smartpoint.CommonLibrary.Model;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Interfaces
{
    public interface IPolicyBridge
    {
        #region Air Members
        void SetAirPreferencing(List<IAirLegModel> currentItinerary, Gds currentGds);
        #endregion Air Members

        #region Hotel Members
        void SetHotelPreferencing(List<string> defaultRateAccessCodes);
        #endregion Hotel Members

        #region Car Members

        /// <summary>
        /// Implementations must assign defaultDiscountNumbers on every normal return.
        /// </summary>
        void SetCarPreferencing(string pickUpCity, out List<DiscountNumber> defaultDiscountNumbers);

        #endregion Car Members

        #region VASCO2 APIs Implementation

        void SetPoliciesIntoTemplate(ITemplateModel currentTemplate, Gds currentGds);

        #endregion
        List<ICardPopulationModel> GetRailPreferencing();

        string GetCurrentPolicyProviderCode();
    }
}
