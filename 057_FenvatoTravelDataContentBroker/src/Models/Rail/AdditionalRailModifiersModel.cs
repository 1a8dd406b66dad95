/*
 * Holds extra rail modifiers as public fields; the constructor sets Leg and the nullable
 * MaximunConnetionsCriteria, and VendorLocator stays null until assigned.
 */
using System;
using Fenvato.TravelData.Search;

namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    [Serializable]
    public class AdditionalRailModifiersModel
    {
        public AirAvailabilitySearch Leg;
        public int? MaximunConnetionsCriteria;
        public string VendorLocator;

        public AdditionalRailModifiersModel(AirAvailabilitySearch leg, int? maximunConnetionsCriteria)
        {
            Leg = leg;
            MaximunConnetionsCriteria = maximunConnetionsCriteria;
        }
    }
}
