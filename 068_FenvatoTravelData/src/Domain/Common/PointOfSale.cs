using System;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// To source a host command that references PCC (Pseudo City Code) at the front end, it is required that the
    /// provider and PCC are both known and valid.  Unless explicitly specified in a service or command,
    /// the PCC context under which the service or host command will be sourced is what may be set at various points within the application (for example in Terminal).
    /// The PointOfSale object is used to specify the unambiguous provider/PCC context under which to process service requests/host commands.
    /// </summary>
    public class PointOfSale
    {
        #region construction

        /// <summary>
        /// Both codes are required. The provider code is validated first, and the pseudo city code
        /// is checked only if the provider code passes, so only the first failure is reported.
        /// </summary>
        public PointOfSale(string providerCode, string pseudoCityCode)
        {
            Verify.ArgumentIsNotNullOrEmpty("providerCode", providerCode);
            Verify.ArgumentIsNotNullOrEmpty("pseudoCityCode", pseudoCityCode);

            string validationMessage = ValidationHelper.ValidateProviderCode(providerCode);

            if (string.IsNullOrEmpty(validationMessage))
            {
                validationMessage = ValidationHelper.ValidatePseudoCityCode(pseudoCityCode);
            }

            // The object is created only when both codes pass; otherwise the first validation
            // message is thrown as an ArgumentException.
            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ArgumentException(validationMessage);
            }

            ProviderCode = providerCode;
            PseudoCityCode = pseudoCityCode;
        }

        #endregion

        #region public properties

        /// <summary>
        /// The Agency IATA Code.  Applies to Worldspan and Apollo.
        /// </summary>
        public string AgencyIataCode { get; set; }

        public GeographicLocation GeographicLocation { get; set; }

        public string Key { get; internal set; }

        public string ProviderCode { get; private set; }

        /// <summary>
        /// The Pseudo City Code of the agent responsible for the host command.
        /// </summary>
        public string PseudoCityCode { get; private set; }

        #endregion
    }
}
