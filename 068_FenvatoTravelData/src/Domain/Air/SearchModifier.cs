/*
 * Base for air search modifiers. It keeps five code lists (disfavored and preferred alliances, and
 * preferred, permitted and prohibited carriers) next to connection and layover options. Each list
 * changes only through an Add method, which checks the code with ValidationHelper and returns an
 * error message; an empty string means the code was stored. The preferred and permitted carrier
 * lists exclude each other, because a successful add to one clears the other.
 */
namespace Fenvato.TravelData.Domain.Air
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Fenvato.TravelData.Helpers;
    using Fenvato.TravelData.Request;

    public abstract class SearchModifier
    {
        #region Private Fields

        /// <summary>
        /// Both limits are 400 and are passed, together with the target list, to
        /// ValidationHelper.ValidateForCodeCountAndDuplicates.
        /// </summary>
        private const int MAXIMUM_PREFERRED_PERMITTED_CARRIER_CODES_LENGTH = 400;
        private const int MAXIMUM_DISFAVORED_PREFERRED_ALLIANCE_CODES_LENGTH = 400;

        /// <summary>
        /// Same list-plus-read-only-view pairing as SearchAirSegment. Every use passes both fields
        /// of a pair to CommonHelper together, and callers get only the ReadOnlyCollection side.
        /// </summary>
        private ReadOnlyCollection<string> _readOnlyDisfavoredAllianceCodes;
        private List<string> _underlyingDisfavoredAllianceCodes;
        private ReadOnlyCollection<string> _readOnlyPreferredAllianceCodes;
        private List<string> _underlyingPreferredAllianceCodes;
        private ReadOnlyCollection<string> _readOnlyPreferredCarrierCodes;
        private List<string> _underlyingPreferredCarrierCodes;
        private ReadOnlyCollection<string> _readOnlyPermittedCarrierCodes;
        private List<string> _underlyingPermittedCarrierCodes;
        private ReadOnlyCollection<string> _readOnlyProhibitedCarrierCodes;
        private List<string> _underlyingProhibitedCarrierCodes;

        // Conveniently hide away the related collections as we want as we don't
        // want the Consuming Application to have/need visibility into those objects.
        private List<string> UnderlyingDisfavoredAllianceCodes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingDisfavoredAllianceCodes, ref _readOnlyDisfavoredAllianceCodes);
                return _underlyingDisfavoredAllianceCodes;
            }
        }

        private List<string> UnderlyingPreferredAllianceCodes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPreferredAllianceCodes, ref _readOnlyPreferredAllianceCodes);
                return _underlyingPreferredAllianceCodes;
            }
        }

        private List<string> UnderlyingPreferredCarrierCodes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPreferredCarrierCodes, ref _readOnlyPreferredCarrierCodes);
                return _underlyingPreferredCarrierCodes;
            }
        }

        private List<string> UnderlyingPermittedCarrierCodes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPermittedCarrierCodes, ref _readOnlyPermittedCarrierCodes);
                return _underlyingPermittedCarrierCodes;
            }
        }

        private List<string> UnderlyingProhibitedCarrierCodes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingProhibitedCarrierCodes, ref _readOnlyProhibitedCarrierCodes);
                return _underlyingProhibitedCarrierCodes;
            }
        }

        #endregion Private Fields

        #region Protected Methods

        /// <summary>
        ///     Ensure the inbound argument is not null, white space, non-valid carrier codes,
        ///     and not in the collection already.
        /// </summary>
        protected string ValidateCarrierCode(string carrierCode, string carrierCodeDescriptor, List<string> underlyingCarrierCodes)
        {
            // The null-or-empty check comes first. The format check and then the
            // count-and-duplicate check run only while the message stays empty, so a code rejected
            // by the format check never reaches the duplicate check.
            Verify.ArgumentIsNotNullOrEmpty("carrierCode", carrierCode);

            string returnValue = ValidationHelper.ValidateCarrierCode(carrierCode);
            if (string.IsNullOrEmpty(returnValue))
            {
                // The descriptor (for example "Permitted") and the word "Carrier" go into the
                // helper's message. The list passed is the one the caller is about to add to, so
                // counts and duplicates are judged per list.
                returnValue = ValidationHelper.ValidateForCodeCountAndDuplicates(carrierCode, carrierCodeDescriptor, "Carrier", underlyingCarrierCodes,
                    MAXIMUM_PREFERRED_PERMITTED_CARRIER_CODES_LENGTH);
            }

            return returnValue;
        }

        #endregion Protected Methods

        #region Public Properties

        public ReadOnlyCollection<string> DisfavoredAllianceCodes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingDisfavoredAllianceCodes, ref _readOnlyDisfavoredAllianceCodes);
                return _readOnlyDisfavoredAllianceCodes;
            }
        }

        public ReadOnlyCollection<string> PreferredAllianceCodes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPreferredAllianceCodes, ref _readOnlyPreferredAllianceCodes);
                return _readOnlyPreferredAllianceCodes;
            }
        }

        public ReadOnlyCollection<string> PreferredCarrierCodes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPreferredCarrierCodes, ref _readOnlyPreferredCarrierCodes);
                return _readOnlyPreferredCarrierCodes;
            }
        }

        public ReadOnlyCollection<string> PermittedCarrierCodes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPermittedCarrierCodes, ref _readOnlyPermittedCarrierCodes);
                return _readOnlyPermittedCarrierCodes;
            }
        }

        public ReadOnlyCollection<string> ProhibitedCarrierCodes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingProhibitedCarrierCodes, ref _readOnlyProhibitedCarrierCodes);
                return _readOnlyProhibitedCarrierCodes;
            }
        }

        public FlightRequest FlightRequest { get; set; }
        /// <summary>
        /// Nullable, so an unset value can be told apart from zero.
        /// </summary>
        public int? MaximumConnectionTime { get; set; }
        public bool PreferNonStop { get; set; }
        public bool? ProhibitMultiAirportConnection { get; set; }
        public bool ProhibtOvernightLayovers { get; set; }

        #endregion Public Properties

        #region Public Methods

        // Add special methods to build up this objects collections and/or modifiers.
        public string AddDisfavoredAllianceCode(string disfavoredAllianceCode)
        {
            // Validation runs against the disfavored list only, so the same alliance code may also
            // sit in the preferred alliance list.
            string returnValue = ValidateAllianceCode(disfavoredAllianceCode, "Disfavored", UnderlyingDisfavoredAllianceCodes);

            if (string.IsNullOrEmpty(returnValue))
            {
                UnderlyingDisfavoredAllianceCodes.Add(disfavoredAllianceCode);
            }

            return returnValue;
        }

        /// <summary>
        /// Same as AddDisfavoredAllianceCode, with "Preferred" as the descriptor and the preferred
        /// alliance list as the target.
        /// </summary>
        public string AddPreferredAllianceCode(string preferredAllianceCode)
        {
            string returnValue = ValidateAllianceCode(preferredAllianceCode, "Preferred", UnderlyingPreferredAllianceCodes);

            if (string.IsNullOrEmpty(returnValue))
            {
                UnderlyingPreferredAllianceCodes.Add(preferredAllianceCode);
            }

            return returnValue;
        }

        public string AddPermittedCarrierCode(string permittedCarrierCode)
        {
            // Validates only against the permitted list, so a code already in the preferred list
            // is accepted here.
            string returnValue = ValidateCarrierCode(permittedCarrierCode, "Permitted", UnderlyingPermittedCarrierCodes);

            if (string.IsNullOrEmpty(returnValue))
            {
                // If we are adding a Permitted, we need to make sure the Preferred list is cleared out as it is
                // mutually exclusive.
                UnderlyingPreferredCarrierCodes.Clear();
                // The clear happens only after validation succeeds. For example, with two
                // preferred codes held, a valid permitted code empties the preferred list and the
                // permitted list gains one entry. A rejected code leaves both lists unchanged.
                UnderlyingPermittedCarrierCodes.Add(permittedCarrierCode);
            }

            return returnValue;
        }

        public string AddPreferredCarrierCode(string preferredCarrierCode)
        {
            // Mirror image of AddPermittedCarrierCode: a valid preferred code empties the
            // permitted list. Since these Add methods are the only changes to the two lists, at
            // most one of them is ever non-empty.
            string returnValue = ValidateCarrierCode(preferredCarrierCode, "Preferred", UnderlyingPreferredCarrierCodes);

            if (string.IsNullOrEmpty(returnValue))
            {
                // If we are adding a Preferred, we need to make sure the Permitted list is cleared out as it is
                // mutually exclusive.
                UnderlyingPermittedCarrierCodes.Clear();
                UnderlyingPreferredCarrierCodes.Add(preferredCarrierCode);
            }

            return returnValue;
        }

        public string AddProhibitedCarrierCode(string prohibitedCarrierCode)
        {
            // Prohibited codes are independent of the preferred and permitted lists; nothing here
            // clears them or checks them against each other.
            string returnValue = ValidateCarrierCode(prohibitedCarrierCode, "Prohibited", UnderlyingProhibitedCarrierCodes);

            if (string.IsNullOrEmpty(returnValue))
            {
                UnderlyingProhibitedCarrierCodes.Add(prohibitedCarrierCode);
            }

            return returnValue;
        }

        #endregion Public Methods

        private string ValidateAllianceCode(string allianceCode, string allianceCodeDescriptor, List<string> underlyingAllianceCodes)
        {
            // Checks the format first, then count and duplicates against the given list with the
            // 400 alliance limit. The second check runs only if the first returns an empty string.
            string returnValue = ValidationHelper.ValidateAllianceCode(allianceCode);
            if (string.IsNullOrEmpty(returnValue))
            {
                returnValue = ValidationHelper.ValidateForCodeCountAndDuplicates(allianceCode, allianceCodeDescriptor, "Alliance", underlyingAllianceCodes,
                    MAXIMUM_DISFAVORED_PREFERRED_ALLIANCE_CODES_LENGTH);
            }

            return returnValue;
        }
    }
}
