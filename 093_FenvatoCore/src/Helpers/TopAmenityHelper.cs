/*
 * Decides, for six headline hotel amenities, whether a hotel offers each one and where, using its
 * amenity and recreation lists. GetTopAmenities calls HasAmenity once per type, and HasAmenity
 * dispatches to one check per amenity. Each check returns a TopAmenity holding a found flag and a
 * placement. Wifi, airport shuttle and breakfast report presence only, with placement Undefined.
 * Parking, pool and fitness collect the proximities of matching entries, and ResultByProximity
 * turns those into the best placement. A null list counts as having no entries.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvato.Core.Domain;

namespace Fenvato.Core.Helpers
{
    public static class TopAmenityHelper
    {
        /// <summary>
        /// Each call builds a new dictionary with one entry for each of the six types. The input
        /// sequences are enumerated again by each check, so lazy sequences run several times.
        /// </summary>
        public static Dictionary<TopAmenityType, TopAmenity> GetTopAmenities(IEnumerable<HotelAmenityInfo> amenities, IEnumerable<HotelRecreationInfo> recreations)
        {
            return new Dictionary<TopAmenityType, TopAmenity>
            {
                {
                    TopAmenityType.Wifi,HasAmenity(TopAmenityType.Wifi, amenities, recreations)
                },
                {
                    TopAmenityType.BreakfastIncluded, HasAmenity(TopAmenityType.BreakfastIncluded, amenities, recreations)
                },
                {
                    TopAmenityType.AirportShuttle, HasAmenity(TopAmenityType.AirportShuttle, amenities, recreations)
                },
                {
                    TopAmenityType.Parking, HasAmenity(TopAmenityType.Parking, amenities, recreations)
                },
                {
                    TopAmenityType.FitnessCenter, HasAmenity(TopAmenityType.FitnessCenter, amenities, recreations)
                },
                {
                    TopAmenityType.Pool, HasAmenity(TopAmenityType.Pool, amenities, recreations)
                }
            };
        }

        public static TopAmenity HasAmenity(TopAmenityType amenityType,
                     IEnumerable<HotelAmenityInfo> amenities, IEnumerable<HotelRecreationInfo> recreations)
        {
            // Any type without a case is reported as not found with placement Undefined.
            switch (amenityType)
            {
                case TopAmenityType.Wifi:
                    return HasWifi(amenities);
                case TopAmenityType.Parking:
                    return HasParking(amenities);
                case TopAmenityType.AirportShuttle:
                    return HasAirportShuttle(amenities);
                case TopAmenityType.BreakfastIncluded:
                    return HasBreakfastIncluded(amenities);
                case TopAmenityType.Pool:
                    return HasPool(amenities, recreations);
                case TopAmenityType.FitnessCenter:
                    return HasFitnessCenter(amenities, recreations);
                default:
                    return new TopAmenity(false, AmenityPlacement.Undefined);
            }
        }

        /// <summary>
        /// Returns found on the first qualifying entry and stops scanning.
        /// </summary>
        private static TopAmenity HasWifi(IEnumerable<HotelAmenityInfo> amenities)
        {
            if (amenities == null)
            {
                return new TopAmenity(false, AmenityPlacement.Undefined);
            }

            foreach (HotelAmenityInfo amenity in amenities)
            {
                // Free or complimentary internet counts whether or not Included is set.
                if ((amenity.Type == HotelAmenityType.FreeHighSpeedInternetConnection) ||
                    amenity.Type == HotelAmenityType.ComplimentaryWirelessInternet)
                {
                    return new TopAmenity(true, AmenityPlacement.Undefined);
                }

                // Internet kinds that may be charged for count only when Included is true.
                if (((amenity.Type == HotelAmenityType.HighSpeedInternetAccess) ||
                      (amenity.Type == HotelAmenityType.GuestroomWiredInternet) ||
                       (amenity.Type == HotelAmenityType.GuestroomWirelessInternet)) && (amenity.Included == true))
                {
                    return new TopAmenity(true, AmenityPlacement.Undefined);
                }

                // BusinessType is checked on the same record, so one entry can qualify through
                // either its Type or its business service type.
                if (((amenity.BusinessType == BusinessServiceType.InternetAccess) ||
                      (amenity.BusinessType == BusinessServiceType.HighSpeedInternetConnection) ||
                       (amenity.BusinessType == BusinessServiceType.WirelessConnectivity)) && amenity.Included == true)
                {
                    return new TopAmenity(true, AmenityPlacement.Undefined);
                }
            }

            return new TopAmenity(false, AmenityPlacement.Undefined);
        }


        /// <summary>
        /// Qualifying entries add their proximity to a set, and the best placement found decides
        /// the result unless included on-site parking returns early.
        /// </summary>
        private static TopAmenity HasParking(IEnumerable<HotelAmenityInfo> amenities)
        {
            if (amenities == null)
            {
                return new TopAmenity(false, AmenityPlacement.Undefined);
            }

            // Values are nullable so that entries without a proximity stay in the set;
            // ResultByProximity reads null as found with placement Undefined.
            ISet<ProximityType?> proximities = new HashSet<ProximityType?>();

            foreach (HotelAmenityInfo amenity in amenities)
            {
                // Free parking counts even when Included is not true.
                if (amenity.Type == HotelAmenityType.FreeParking)
                {
                    proximities.Add(amenity.Proximity);
                }

                // Included on-site parking returns Onsite at once, ignoring its Proximity and any
                // later entries.
                if (amenity.Type == HotelAmenityType.OnSiteParking && amenity.Included == true)
                {
                    return new TopAmenity(true, AmenityPlacement.Onsite);
                }

                // The other parking kinds count only when included. For example, included valet
                // parking that is Nearby plus included general parking that is Offsite gives
                // {Nearby, Offsite}, and the result is Nearby.
                if (amenity.Type == HotelAmenityType.IndoorParking ||
                    amenity.Type == HotelAmenityType.OutdoorParking ||
                    amenity.Type == HotelAmenityType.Parking ||
                    amenity.Type == HotelAmenityType.ValetParking ||
                    amenity.Type == HotelAmenityType.ParkingLot ||
                    amenity.Type == HotelAmenityType.ParkingDeck ||
                    amenity.Type == HotelAmenityType.SecuredParking ||
                    amenity.Type == HotelAmenityType.ControlledAccessGatesEnterParkingArea ||
                    amenity.Type == HotelAmenityType.LimitedParking)
                {
                    if (amenity.Included == true)
                    {
                        proximities.Add(amenity.Proximity);
                    }
                }
            }

            var result = ResultByProximity(proximities);

            // With no qualifying entry the set is empty, ResultByProximity returns null, and
            // parking is reported as not found.
            return result ?? new TopAmenity(false, AmenityPlacement.Undefined);
        }

        private static TopAmenity HasAirportShuttle(IEnumerable<HotelAmenityInfo> amenities)
        {
            if (amenities == null)
            {
                return new TopAmenity(false, AmenityPlacement.Undefined);
            }

            foreach (HotelAmenityInfo attribute in amenities)
            {
                // A free shuttle counts outright; the generic shuttle service counts only when
                // Included is true.
                if ((attribute.Type == HotelAmenityType.FreeAirportShuttle) ||
                    (attribute.Type == HotelAmenityType.AirportShuttleService && attribute.Included == true))
                {
                    return new TopAmenity(true, AmenityPlacement.Undefined);
                }
            }

            return new TopAmenity(false, AmenityPlacement.Undefined);
        }

        private static TopAmenity HasBreakfastIncluded(IEnumerable<HotelAmenityInfo> amenities)
        {
            if (amenities == null)
            {
                return new TopAmenity(false, AmenityPlacement.Undefined);
            }

            foreach (HotelAmenityInfo amenity in amenities)
            {
                // Complimentary breakfast kinds and an all-inclusive meal plan count whether or
                // not Included is set.
                if ((amenity.Type == HotelAmenityType.ComplimentaryBuffetBreakfast) ||
                    (amenity.Type == HotelAmenityType.ComplimentaryContinentalBreakfast) ||
                    (amenity.Type == HotelAmenityType.ComplimentaryFullAmericanBreakfast) ||
                    (amenity.Type == HotelAmenityType.ComplimentaryBreakfast) ||
                    (amenity.Type == HotelAmenityType.AllInclusiveMealPlan))
                {
                    return new TopAmenity(true, AmenityPlacement.Undefined);
                }

                // Breakfast and meal-plan kinds that may be charged for count only when Included
                // is true.
                if ((amenity.Type == HotelAmenityType.BuffetBreakfast ||
                      amenity.Type == HotelAmenityType.ContinentalBreakfast ||
                       amenity.Type == HotelAmenityType.FullMealPlan ||
                        amenity.Type == HotelAmenityType.FullAmericanBreakfast ||
                         amenity.Type == HotelAmenityType.MealPlanAvailable ||
                          amenity.Type == HotelAmenityType.ModifiedAmericanMealPlan ||
                           amenity.Type == HotelAmenityType.CarryoutBreakfast ||
                            amenity.Type == HotelAmenityType.DeluxeContinentalBreakfast ||
                             amenity.Type == HotelAmenityType.HotContinentalBreakfast ||
                              amenity.Type == HotelAmenityType.HotBreakfast ||
                               amenity.Type == HotelAmenityType.BreakfastServedInRestaurant)
                   && amenity.Included == true)
                {
                    return new TopAmenity(true, AmenityPlacement.Undefined);
                }
            }

            return new TopAmenity(false, AmenityPlacement.Undefined);
        }

        /// <summary>
        /// Gym-type amenities and health-club recreations contribute their proximities. A
        /// recreation marked as an on-site fitness center returns Onsite at once.
        /// </summary>
        private static TopAmenity HasFitnessCenter(IEnumerable<HotelAmenityInfo> amenities, IEnumerable<HotelRecreationInfo> recreations)
        {
            ISet<ProximityType?> proximities = new HashSet<ProximityType?>();

            if (amenities != null)
            {
                foreach (HotelAmenityInfo amenity in amenities)
                {
                    // No Included check here, so any listed gym kind counts.
                    if (amenity.Type == HotelAmenityType.ExerciseGym ||
                        amenity.Type == HotelAmenityType.HealthClub ||
                        amenity.Type == HotelAmenityType.FitnessCenter)
                    {
                        proximities.Add(amenity.Proximity);
                    }
                }
            }

            if (recreations != null)
            {
                foreach (HotelRecreationInfo recreation in recreations)
                {
                    // Proximities already gathered from amenities are dropped on this return; that
                    // makes no difference, because Onsite is the highest placement anyway.
                    if (recreation.Type == RecreationType.FitnessCenterOnSite)
                    {
                        return new TopAmenity(true, AmenityPlacement.Onsite);
                    }

                    if (recreation.Type == RecreationType.HealthClub)
                    {
                        proximities.Add(recreation.Proximity);
                    }
                }
            }

            var result = ResultByProximity(proximities);

            return result ?? new TopAmenity(false, AmenityPlacement.Undefined);
        }

        /// <summary>
        /// Any pool kind in either list adds its proximity, with no Included check and no early
        /// return. All matches decide the placement together.
        /// </summary>
        private static TopAmenity HasPool(IEnumerable<HotelAmenityInfo> amenities, IEnumerable<HotelRecreationInfo> recreations)
        {
            ISet<ProximityType?> proximities = new HashSet<ProximityType?>();

            if (amenities != null)
            {
                foreach (HotelAmenityInfo amenity in amenities)
                {
                    if (amenity.Type == HotelAmenityType.HeatedPool ||
                        amenity.Type == HotelAmenityType.IndoorPool ||
                        amenity.Type == HotelAmenityType.OutdoorPool ||
                        amenity.Type == HotelAmenityType.Pool)
                    {
                        proximities.Add(amenity.Proximity);
                    }
                }
            }

            if (recreations != null)
            {
                foreach (HotelRecreationInfo recreation in recreations)
                {
                    if (recreation.Type == RecreationType.Pool ||
                        recreation.Type == RecreationType.IndoorPool ||
                        recreation.Type == RecreationType.OutdoorPool ||
                        recreation.Type == RecreationType.IndoorOutdoorConnectingPool)
                    {
                        proximities.Add(recreation.Proximity);
                    }
                }
            }

            var result = ResultByProximity(proximities);

            return result ?? new TopAmenity(false, AmenityPlacement.Undefined);
        }


        /// <summary>
        /// Picks one placement in the fixed order Onsite, OnsiteAndOffsite, Nearby, Offsite, then
        /// unknown. For example, {null, Offsite} gives Offsite, and {Nearby, Onsite} gives Onsite.
        /// Returns null when none of these values is present, such as for an empty set, and callers
        /// map that to not found.
        /// </summary>
        private static TopAmenity? ResultByProximity(IEnumerable<ProximityType?> proximities)
        {
            if (proximities.Contains(ProximityType.Onsite))
            {
                return new TopAmenity(true, AmenityPlacement.Onsite);
            }
            else if (proximities.Contains(ProximityType.OnsiteAndOffsite))
            {
                return new TopAmenity(true, AmenityPlacement.OnsiteAndOffsite);
            }
            else if (proximities.Contains(ProximityType.Nearby))
            {
                return new TopAmenity(true, AmenityPlacement.Nearby);
            }
            else if (proximities.Contains(ProximityType.Offsite))
            {
                return new TopAmenity(true, AmenityPlacement.Offsite);
            }
            else if (proximities.Contains(null) || proximities.Contains(ProximityType.InformationNotAvailable))
            {
                return new TopAmenity(true, AmenityPlacement.Undefined);
            }

            return null;
        }

    }
}
