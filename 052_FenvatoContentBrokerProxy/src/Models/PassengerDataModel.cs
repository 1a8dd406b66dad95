/*
 * View data for one passenger panel: number, key, icon and panel flags, lists of controls and seat
 * maps, and extra services by origin and destination.
 */
using System.Collections.Generic;
using System.Windows.Documents;

namespace Fenvato.ContentBrokerProxy.Models
{
    public class PassengerDataModel
    {
        public string NumPassenger { get; set; }
        public string Key { get; set; }
        public bool PaxIconVisible { get; set; } = false;
        /// <summary>
        /// These private fields with expression-bodied accessors behave like auto-properties: no
        /// change notification, and both bools start false.
        /// </summary>
        private bool showExtrasPanel = false;
        private bool isExpandedPassengers = false;
        /// <summary>
        /// The control lists start null; nothing in this class creates them.
        /// </summary>
        private List<RequiredControlModel> notGroupedControls;
        public List<RequiredControlModel> NotGroupedControls { get => notGroupedControls; set => notGroupedControls = value; }
        public List<RequiredControlModel> SeatMaps { get; set; }

        public List<ExtraServicesOriginDestinationTypes> ExtraServicesOriginDestinationTypesList { get; set; }

        public bool ShowExtrasPanel { get => showExtrasPanel; set => showExtrasPanel = value; }
        public bool IsExpandedPassengers { get => isExpandedPassengers; set => isExpandedPassengers = value; }

        private List<RequiredControlModel> twoColumnsControls;

        public List<RequiredControlModel> TwoColumnsControls { get => twoColumnsControls; set => twoColumnsControls = value; }
    }
}
