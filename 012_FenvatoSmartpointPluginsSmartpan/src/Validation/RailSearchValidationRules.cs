/*
 * Validates the rail search form as a WPF binding-group rule. Validate takes the
 * RailSearchTabViewModel from the first bound item and runs its checks in a fixed order, returning
 * the first failure: missing stations, legs per search group, date order, open-jaw support per
 * carrier, carrier and station vendor match, then party size and infant-only parties. If the view
 * model or its leg list is missing, the form is reported valid. Each private helper judges one
 * group of legs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

using Fenvato.Smartpanel.Core.Properties;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpanel.Interfaces.Models.Rail;
using Fenvato.Smartpoint.Plugins.Smartpanel.Rail.ViewModel;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpanel.Models.Passenger;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Validation
{
    public class RailSearchValidationRules : ValidationRule
    {
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            System.Windows.Data.BindingGroup bindingGroup = value as System.Windows.Data.BindingGroup;
            RailSearchTabViewModel viewModel = null;

            if (bindingGroup != null && bindingGroup.Items != null && bindingGroup.Items.Count > 0)
            {
                viewModel = bindingGroup.Items[0] as RailSearchTabViewModel;
            }

            if (viewModel != null && viewModel.RailSearchParametersList != null)
            {
                // Every leg must have both a From and a To value before any of the later checks
                // run.
                if (viewModel.RailSearchParametersList.Any(p => string.IsNullOrEmpty(p.From)) || viewModel.RailSearchParametersList.Any(p => string.IsNullOrEmpty(p.To)))
                {
                    return new ValidationResult(false, Resources.FROM_AND_TO_REQUIRED);
                }

                // Legs sharing a SearchGroup form one ticket; the two-leg limit, date order and
                // open-jaw checks below apply per group.
                List<IGrouping<SearchGroup, IRailLegModel>> railLegsGrouped = viewModel.RailSearchParametersList.GroupBy(r => r.SearchGroup).ToList();

                int maxLegsPerGroupTicket = 2;
                if (railLegsGrouped.Any(g => g.Count() > maxLegsPerGroupTicket))
                {
                    return new ValidationResult(false, Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Properties.Resources.ERROR_RAIL_TWO_LEGS_PER_TICKET_MAXIMUM);
                }

                if (railLegsGrouped.Any(g => !IsChronological(g.ToList())))
                {
                    return new ValidationResult(false, Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Properties.Resources.ERROR_RAIL_ALL_LEGS_CHRONOLOGICALLY_SORTED);
                }

                List<string> invalidVendorsInOpenJawItineraries = GetInvalidVendorsInOpenJawItineraries(railLegsGrouped);
                if (invalidVendorsInOpenJawItineraries.Any())
                {
                    string railCarriers = string.Join(", ", invalidVendorsInOpenJawItineraries);
                    return new ValidationResult(false, string.Format(Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Properties.Resources.ERROR_RAIL_CARRIER_DO_NOT_SUPPORT_OPEN_JAW, railCarriers));
                }

                // These checks run only when the first leg is not multi-vendor and offers more
                // than one carrier; each leg then needs a selected carrier, and each of its
                // stations, when set, must know the real carrier code.
                if (!viewModel.RailSearchParametersList.First().MultiVendor && viewModel.RailSearchParametersList.First().RailCarriersList.Count > 1)
                {
                    foreach (IRailLegModel railLeg in viewModel.RailSearchParametersList)
                    {
                        if (string.IsNullOrEmpty(railLeg.SelectedRailCarrierCode))
                        {
                            return new ValidationResult(false, Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Properties.Resources.ALL_CARRIER_REQUIRED);
                        }
                        else if (railLeg.DepartureStation != null && !railLeg.DepartureStation.ExistsVendorCode(railLeg.SelectedRailRealCarrierCode))
                        {
                            return new ValidationResult(false, string.Format(Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Properties.Resources.FROM_INVALID_VENDOR, railLeg.DepartureStation.GetStationCodeByVendor(railLeg.SelectedCarrierValue)));
                        }
                        else if (railLeg.ArrivalStation != null && !railLeg.ArrivalStation.ExistsVendorCode(railLeg.SelectedRailRealCarrierCode))
                        {
                            return new ValidationResult(false, string.Format(Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Properties.Resources.TO_INVALID_VENDOR, railLeg.ArrivalStation.GetStationCodeByVendor(railLeg.SelectedCarrierValue)));
                        }
                    }
                }

                // Party size is summed only over RailPassengerModel entries, so ten or more
                // passengers fail. All() is true on an empty list, so a list with no entries also
                // gets the infant message.
                if (viewModel.PassengersSelectionViewModel.PassengerParametersList.OfType<RailPassengerModel>().Sum(p => p.NumPassengers) > 9)
                {
                    return new ValidationResult(false, string.Format(Resources.MAXIMUM_NUMBER_OF_PASSENGER, 9));
                }
                else if (viewModel.PassengersSelectionViewModel.PassengerParametersList.All(p => p.SelectedPassengerTypeValue == "INF"))
                {
                    return new ValidationResult(false, Resources.INFANT_ALONE_MESSAGE);
                }

            }

            return new ValidationResult(true, "TRUE");
        }

        /// <summary>
        /// Compares the legs against a copy sorted by DepartureDate. OrderBy is stable, so legs
        /// with equal dates keep their order and still count as sorted; only a leg that departs
        /// before an earlier leg fails.
        /// </summary>
        private bool IsChronological(List<IRailLegModel> legsInGroup)
        {
            bool result = false;
            var dateSorted = legsInGroup.OrderBy(d => d.DepartureDate);

            if (legsInGroup.SequenceEqual(dateSorted))
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// For each open-jaw group whose first-leg carrier code is not enabled for open jaw,
        /// returns that first leg's SelectedRailCarrier; a group that is not open jaw never adds a
        /// name.
        /// </summary>
        private List<string> GetInvalidVendorsInOpenJawItineraries(List<IGrouping<SearchGroup, IRailLegModel>> railLegsGrouped)
        {
            return railLegsGrouped
                .Where(g => IsOpenJawItinerary(g.ToList()) && !Fenvato.Smartpoint.Enterprise.Helpers.RailHelper.Instance.IsCarrierOpenJawEnabled(g.First().SelectedRailCarrierCode))
                .Select(s => s.First().SelectedRailCarrier).ToList();
        }

        /// <summary>
        /// A group is open jaw when a leg departs from a station other than where the previous leg
        /// arrived: A to B then B to C is not, A to B then C to D is. The first leg has nothing to
        /// compare against, so a single leg is never open jaw.
        /// </summary>
        private bool IsOpenJawItinerary(List<IRailLegModel> legsInGroup)
        {
            bool isOpenJaw = false;
            string previousStation = string.Empty;
            // The loop casts each leg to the concrete RailLegModel, so any other IRailLegModel
            // implementation throws an InvalidCastException here.
            foreach (Fenvato.Smartpanel.Models.Rail.RailLegModel leg in legsInGroup)
            {
                if (!string.IsNullOrEmpty(previousStation) && !previousStation.Equals(leg.FromRail))
                {
                    isOpenJaw = true;
                    break;
                }

                previousStation = leg.ToRail;
            }

            return isOpenJaw;
        }
    }
}
