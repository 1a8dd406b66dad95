/*
 * Shapes the extra-services screen for one origin-destination: its seat-map controls, an expand
 * flag, and a list of expander sections, each splitting its RequiredControlModel entries into
 * grouped and not-grouped lists.
 */
using System.Collections.Generic;

namespace Fenvato.ContentBrokerProxy.Models
{
    public class ExtraServicesOriginDestinationTypes
    {
        public List<RequiredControlModel> SeatMaps { get; set; }
        public string ExtraOriginDestination { get; set; }
        public bool IsExpanded { get; set; }
        public List<ExtraServicesListPerOriginDestination> ExtraServicesListsPerOriginDestination { get; set; }
    }
    /// <summary>
    /// There is no constructor here, so every list stays null until assigned.
    /// </summary>
    public class ExtraServicesListPerOriginDestination
    {
        public List<RequiredControlModel> ExtraServicesGrouped { get; set; }
        public List<RequiredControlModel> ExtraServicesNotGrouped { get; set; }
        public string ExpanderHeader { get; set; }
        public bool ExpanderVisibility { get; set; }
        public bool IsExpanded { get; set; }

    }
}
