/*
 * Builds the extra-service controls shown to one passenger, grouped first by origin-destination
 * and then by service type, and records seat-map controls alongside them. The passenger's SeatMaps
 * list is filled before the grouping loop so that every origin-destination entry can point at it.
 * The class-level OthersSeatMap carries state between calls: it keeps the first seat map seen
 * while a call finds no extras, and is cleared as soon as a call finds any.
 */
using System.Collections.Generic;
using System.Linq;

namespace Fenvato.ContentBrokerProxy.Helpers
{
    public partial class LoaderHelper
    {
        /// <summary>
        /// A control counts for this passenger only when all of these hold: its AssocParam is
        /// "Extras", it has an origin-destination, it is neither a HideControl nor a SeatMap, and
        /// its VisibilityByPassengers is either empty (meaning all passengers) or equal to
        /// pax.NumPassenger, ignoring case.
        /// </summary>
        private void FillPassengerDataModelWithExtraServices(List<Models.RequiredControlModel> control, Models.PassengerDataModel pax)
        {
            //Get all extra services that are visible for this passenger
            var extras = control.Where(o => o.AssocParam.Equals("Extras", System.StringComparison.InvariantCultureIgnoreCase)
                                            && !string.IsNullOrEmpty(o.ExtraServiceOriginDestination)
                                            && !o.ControlType.Equals("HideControl", System.StringComparison.InvariantCultureIgnoreCase)
                                            && !o.ControlType.Equals("SeatMap", System.StringComparison.InvariantCultureIgnoreCase)
                                            && (string.IsNullOrEmpty(o.VisibilityByPassengers) || (!string.IsNullOrEmpty(o.VisibilityByPassengers) && o.VisibilityByPassengers.Equals(pax.NumPassenger, System.StringComparison.InvariantCultureIgnoreCase)))).ToList();

            // Only the first SeatMap control is appended, and it is added on every call that finds
            // one.
            if(control.Where(o=> o.ControlType.Equals("SeatMap", System.StringComparison.InvariantCultureIgnoreCase)).Count() > 0)
            {
                if (pax.SeatMaps == null)
                {
                    pax.SeatMaps = new List<Models.RequiredControlModel>();
                }
                pax.SeatMaps.Add(control.Where(o => o.ControlType.Equals("SeatMap", System.StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault());
            }

            //Get all origin destinations
            var extraServicesOriginDestination = extras.GroupBy(controlT => controlT.ExtraServiceOriginDestination).Select((newControl) => newControl.Key).ToList();

            // An empty key list means this passenger has no visible extras. In that case
            // OthersSeatMap is set only if it is still null.
            if (!extraServicesOriginDestination.Any())
            {
                if (OthersSeatMap == null)
                {
                    OthersSeatMap = control.Where(o => o.ControlType.Equals("SeatMap", System.StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
                }
            }
            else
            {
                OthersSeatMap = null;
            }
            List<Models.ExtraServicesOriginDestinationTypes> ExtraServicesOriginDestinationTypesList = new List<Models.ExtraServicesOriginDestinationTypes>();

            foreach (string originDestination in extraServicesOriginDestination)
            {
                var extraServicesPerOriginDestination = extras.Where(x => x.ExtraServiceOriginDestination == originDestination).ToList();

                Models.ExtraServicesOriginDestinationTypes extraServicesOriginDestinationTypes = new Models.ExtraServicesOriginDestinationTypes();

                // This assigns the same list reference, not a copy, so later additions to
                // pax.SeatMaps appear in every entry.
                extraServicesOriginDestinationTypes.SeatMaps = pax.SeatMaps;

                // GroupBy keeps keys in the order they first appear, so types are listed in the
                // order of the controls.
                var extraServicesGroupedPerOriginDestination = extraServicesPerOriginDestination.GroupBy(controlT=> controlT.ExtraServicesTypeDescription).Select((newControl) => newControl.Key).ToList();

                extraServicesOriginDestinationTypes.ExtraOriginDestination = originDestination;
                extraServicesOriginDestinationTypes.ExtraServicesListsPerOriginDestination = new List<Models.ExtraServicesListPerOriginDestination>();
                foreach (string type in extraServicesGroupedPerOriginDestination)
                {
                    Models.ExtraServicesListPerOriginDestination extraServicesPerOD = new Models.ExtraServicesListPerOriginDestination();

                    var controlList = extraServicesPerOriginDestination.Where(x => x.ExtraServicesTypeDescription == type).ToList();

                    // For example, if "A-B" holds two "Bags" controls and one "Meals" control,
                    // Bags becomes a visible expander headed "Bags" holding both controls. Meals
                    // goes into ExtraServicesNotGrouped under a hidden expander.
                    if (controlList.Count() == 1)
                    {
                        extraServicesPerOD.ExtraServicesNotGrouped = new List<Models.RequiredControlModel>();
                        extraServicesPerOD.ExtraServicesNotGrouped.Add(controlList.FirstOrDefault());
                        extraServicesPerOD.ExpanderHeader = "Not visible expander";
                        extraServicesPerOD.ExpanderVisibility = false;
                    }
                    else
                    {
                        extraServicesPerOD.ExtraServicesGrouped = controlList;
                        extraServicesPerOD.ExpanderHeader = type;
                        extraServicesPerOD.ExpanderVisibility = true;
                    }
                    extraServicesOriginDestinationTypes.ExtraServicesListsPerOriginDestination.Add(extraServicesPerOD);
                }
                ExtraServicesOriginDestinationTypesList.Add(extraServicesOriginDestinationTypes);
            }

            // This replaces any earlier list. With no visible extras the passenger gets an empty
            // list, not null.
            pax.ExtraServicesOriginDestinationTypesList = ExtraServicesOriginDestinationTypesList;
        }
    }
}
