/*
 * Holds the options that narrow an air segment search: booking codes, cabins to allow or exclude,
 * connection locations to allow or exclude, a preferred cabin and two flags. Each list is a
 * private List paired with a public ReadOnlyCollection, both reached through the same helper, so
 * callers can read the lists but change them only through the Add methods. Every Add method
 * returns an error string for limit or conflict problems and stores the item only when that string
 * is null or empty. Cabin adds also check the new cabin against the opposite cabin list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
    public class AirSegmentSearchModifier : SearchModifier
    {
        /// <summary>
        /// Five field pairs follow the same pattern: the List is written by the Add methods and the
        /// ReadOnlyCollection is what the public getters return.
        /// </summary>
        private ReadOnlyCollection<string> _readOnlyPermittedBookingCodes;
        private List<string> _underlyingPermittedBookingCodes;
        private ReadOnlyCollection<ClassOfService> _readOnlyPermittedCabins;
        private List<ClassOfService> _underlyingPermittedCabins;
        private ReadOnlyCollection<ClassOfService> _readOnlyProhibitedCabins;
        private List<ClassOfService> _underlyingProhibitedCabins;
        private ReadOnlyCollection<SearchLocation> _readOnlyPermittedConnectionLocations;
        private List<SearchLocation> _underlyingPermittedConnectionLocations;
        private ReadOnlyCollection<SearchLocation> _readOnlyProhibitedConnectionLocations;
        private List<SearchLocation> _underlyingProhibitedConnectionLocations;

        /// <summary>
        /// The private getters are the write paths, so the helper runs before a list is changed
        /// even if its public view was never read.
        /// </summary>
        private List<string> UnderlyingPermittedBookingCodes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPermittedBookingCodes, ref _readOnlyPermittedBookingCodes);
                return _underlyingPermittedBookingCodes;
            }
        }

        private List<ClassOfService> UnderlyingPermittedCabins
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPermittedCabins, ref _readOnlyPermittedCabins);
                return _underlyingPermittedCabins;
            }
        }

        private List<ClassOfService> UnderlyingProhibitedCabins
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingProhibitedCabins, ref _readOnlyProhibitedCabins);
                return _underlyingProhibitedCabins;
            }
        }

        private List<SearchLocation> UnderlyingPermittedConnectionLocations
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPermittedConnectionLocations, ref _readOnlyPermittedConnectionLocations);
                return _underlyingPermittedConnectionLocations;
            }
        }

        private List<SearchLocation> UnderlyingProhibitedConnectionLocations
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingProhibitedConnectionLocations, ref _readOnlyProhibitedConnectionLocations);
                return _underlyingProhibitedConnectionLocations;
            }
        }

        public bool AllowDirectAccess { get; set; }

        public ReadOnlyCollection<string> PermittedBookingCodes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPermittedBookingCodes, ref _readOnlyPermittedBookingCodes);
                return _readOnlyPermittedBookingCodes;
            }
        }

        public ReadOnlyCollection<ClassOfService> PermittedCabins
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPermittedCabins, ref _readOnlyPermittedCabins);
                return _readOnlyPermittedCabins;
            }
        }

        public ClassOfService? PreferredCabin { get; set; }

        public ReadOnlyCollection<ClassOfService> ProhibitedCabins
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingProhibitedCabins, ref _readOnlyProhibitedCabins);
                return _readOnlyProhibitedCabins;
            }
        }

        public ReadOnlyCollection<SearchLocation> PermittedConnectionLocations
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPermittedConnectionLocations, ref _readOnlyPermittedConnectionLocations);
                return _readOnlyPermittedConnectionLocations;
            }
        }

        public ReadOnlyCollection<SearchLocation> ProhibitedConnectionLocations
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingProhibitedConnectionLocations, ref _readOnlyProhibitedConnectionLocations);
                return _readOnlyProhibitedConnectionLocations;
            }
        }

        public bool? ReturnFirstAvailableOnly { get; set; }

        /// <summary>
        /// Null or empty codes are rejected by Verify before validation. The booking-code validator
        /// then gets the code, the "Permitted" label and the current list, so it can judge the new
        /// code against the codes already stored, and only an empty result adds the code.
        /// </summary>
        public string AddPermittedBookingCode(string permittedBookingCode)
        {
            Verify.ArgumentIsNotNullOrEmpty("permittedBookingCode", permittedBookingCode);

            var error = ValidationHelper.ValidateBookingCode(permittedBookingCode, "Permitted", UnderlyingPermittedBookingCodes);

            if (String.IsNullOrEmpty(error))
            {
                UnderlyingPermittedBookingCodes.Add(permittedBookingCode);
            }
            return error;
        }

        /// <summary>
        /// Runs two checks in order: the count check with a limit of 5, then a check of the cabin
        /// against the prohibited list. If the first check fails, its error is returned and the
        /// second never runs, so a full list reports the limit rather than a conflict.
        /// ClassOfService is a value type (PreferredCabin is declared ClassOfService?), so there is
        /// no null check.
        /// </summary>
        public string AddPermittedCabin(ClassOfService permittedCabin)
        {
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingPermittedCabins, "Permitted", "Cabins", 1, 5);

            if (string.IsNullOrEmpty(error))
            {
                error = ValidationHelper.ValidateClassOfServiceNotInCollection(permittedCabin, "Permitted", UnderlyingProhibitedCabins, "Prohibited");
                if (string.IsNullOrEmpty(error))
                {
                    UnderlyingPermittedCabins.Add(permittedCabin);
                }
            }

            return error;
        }

        /// <summary>
        /// Mirror of AddPermittedCabin with a limit of 3 and the lists swapped, so the new cabin is
        /// checked against the permitted list before it is stored.
        /// </summary>
        public string AddProhibitedCabin(ClassOfService prohibitedCabin)
        {
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingProhibitedCabins, "Prohibited", "Cabins", 1, 3);

            if (string.IsNullOrEmpty(error))
            {
                error = ValidationHelper.ValidateClassOfServiceNotInCollection(prohibitedCabin, "Prohibited", UnderlyingPermittedCabins, "Permitted");
                if (string.IsNullOrEmpty(error))
                {
                    UnderlyingProhibitedCabins.Add(prohibitedCabin);
                }
            }

            return error;
        }

        /// <summary>
        /// Connections use the local limit method rather than the shared validator. Each list is
        /// counted on its own, so the permitted and prohibited lists can each hold up to 400
        /// locations at the same time.
        /// </summary>
        public string AddPermittedConnection(SearchLocation permittedConnection)
        {
            Verify.ArgumentIsNotNull("permittedConnection", permittedConnection);
            var error = ValidateMaximumSearchLocations(UnderlyingPermittedConnectionLocations, 1);
            if (string.IsNullOrEmpty(error))
            {
                UnderlyingPermittedConnectionLocations.Add(permittedConnection);
            }
            return error;
        }

        /// <summary>
        /// Same flow as AddPermittedConnection, counted against the prohibited list only.
        /// </summary>
        public string AddProhibitedConnection(SearchLocation prohibitedConnection)
        {
            Verify.ArgumentIsNotNull("prohibitedConnection", prohibitedConnection);
            var error = ValidateMaximumSearchLocations(UnderlyingProhibitedConnectionLocations, 1);
            if (string.IsNullOrEmpty(error))
            {
                UnderlyingProhibitedConnectionLocations.Add(prohibitedConnection);
            }
            return error;
        }

        /// <summary>
        /// Returns an empty string when the list can take numberAdding more items, otherwise a
        /// message naming the limit. With max 400, 399 stored plus 1 adding gives 400 and passes,
        /// while 400 stored plus 1 gives 401 and fails.
        /// </summary>
        private static string ValidateMaximumSearchLocations(ICollection<SearchLocation> searchLocations, int numberAdding)
        {
            const int max = 400;
            if (searchLocations.Count + (numberAdding) <= max)
            {
                return String.Empty;
            }

            // The message names both lists because both connection add methods share this check,
            // and the quoted number is max, 400.
            return String.Format("The Air Shop Shared Service will only accept up to '{0}' Permitted or Prohibited Connection Locations in an Air Shop request.",
                                    max.ToString());
        }
    }
}
