using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.VendorSpecific
{
    /// <summary>
    /// Specific additional agreement information required to utilize non-agency functionality
    /// </summary>
    /// <remarks>
    /// ApplicationAgreementInfo is restricted since there is no external surface support
    /// </remarks>
    public class ApplicationAgreementInfo : AgreementInfo
    {
        /// <summary>
        /// Upper bound on stored application IDs, checked before each add.
        /// </summary>
        private const int _maximumApplicationIds = 400;

        /// <summary>
        /// Create a new application agreement info
        /// </summary>
        /// <param name="agreementIsRequired">Determines if an agreement is required</param>
        public ApplicationAgreementInfo(bool agreementIsRequired)
            : base(agreementIsRequired)
        {
        }

        private List<string> _underlyingApplicationIds;
        private List<string> UnderlyingApplicationIds
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingApplicationIds, ref _readOnlyApplicationIds);
                return _underlyingApplicationIds;
            }
        }

        private ReadOnlyCollection<string> _readOnlyApplicationIds;
        /// <summary>
        /// Application IDs to reference for additional agreements
        /// </summary>
        /// <remarks>
        /// Read-only when retrieved from the provider
        /// </remarks>
        public ReadOnlyCollection<string> ApplicationIds
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingApplicationIds, ref _readOnlyApplicationIds);
                return _readOnlyApplicationIds;
            }
        }

        /// <summary>
        /// Add a new application ID
        /// </summary>
        /// <param name="applicationId">application ID to add</param>
        /// <returns>an error message if the addition fails, otherwise no error message</returns>
        public string AddApplicationId(string applicationId)
        {
            // Only null is rejected; an empty string is accepted as an ID, and duplicates are not
            // checked.
            Verify.ArgumentIsNotNull("applicationId", applicationId);

            var result = ValidationHelper.ValidateMaximumInCollection(UnderlyingApplicationIds, string.Empty, "ApplicationId", 1, _maximumApplicationIds);
            if (string.IsNullOrEmpty(result))
            {
                UnderlyingApplicationIds.Add(applicationId);
            }

            return result;
        }

        /// <summary>
        /// Add a collection of application IDs
        /// </summary>
        /// <param name="applicationIds">application IDs to add</param>
        /// <returns>an error message if the addition fails, otherwise no error message</returns>
        public string AddApplicationId(ICollection<string> applicationIds)
        {
            Verify.ArgumentIsNotNull("applicationIds", applicationIds);

            // The batch is counted in full, so it is either added entirely or not at all.
            var result = ValidationHelper.ValidateMaximumInCollection(UnderlyingApplicationIds, string.Empty, "ApplicationId", applicationIds.Count, _maximumApplicationIds);
            if (string.IsNullOrEmpty(result))
            {
                UnderlyingApplicationIds.AddRange(applicationIds);
            }

            return result;
        }
    }
}
