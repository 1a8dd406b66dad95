/*
 * Holds the state of a stepped booking form: settings, routes, price differences, families,
 * passengers, and components and steps stored by int key.
 */
using System.Collections.Generic;

namespace Fenvato.ContentBrokerProxy.Models
{
    public class BookingAssistantModel
    {
        public VendorSpecificDataSettingsModel Settings { get; set; }
        public List<OriginDestinationModel> OriginDestinations { get; set; }
        public PriceDifferencesModel PriceDifferences { get; set; }
        public List<FamilyModel> Families { get; set; }
        public List<PersonModel> Passengers { get; set; }
        /// <summary>
        /// Nothing here ties these int keys to Component.Id or to any step field; the caller
        /// chooses them.
        /// </summary>
        public Dictionary<int, Component> Components { get; set; }
        public Dictionary<int, StepModel> Steps { get; set; }        
        public int StepVisible { get; set; }        
    }
}
