using System;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Request
{
    /// <summary>
    /// Represents a request for retrieve universal record reservations.
    /// </summary>
    public class RetrieveUniversalRecordReservationsRequest : BaseRequest
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="RetrieveUniversalRecordReservationsRequest"/> class.
        /// </summary>
        /// <param name="universalRecordLocatorCode">The universal record locator code.</param>
        /// <exception cref="System.ArgumentNullException">When the Universal Record Locatory Code is null.</exception>
        /// <exception cref="System.ArgumentException">When the Universal Record Locatory Code provided is invalid.</exception>
        public RetrieveUniversalRecordReservationsRequest(string universalRecordLocatorCode)
            : base()
        {
            // Null and empty are rejected first, so the format check below only ever sees a
            // non-empty string.
            Verify.ArgumentIsNotNullOrEmpty("universalRecordLocatorCode", universalRecordLocatorCode);

            // Validate the universal record locator code and throw an ArgumentException if it fails.
            string error = ValidationHelper.ValidateLocatorCode(universalRecordLocatorCode);
            if (!string.IsNullOrEmpty(error))
            {
                throw new ArgumentException(error);
            }

            // Only this constructor sets the universal record locator code; the provider
            // properties stay null, and the other constructor does the reverse.
            UniversalRecordLocatorCode = universalRecordLocatorCode;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RetrieveUniversalRecordReservationsRequest"/> class.
        /// </summary>
        /// <param name="providerCode">The provider code.</param>
        /// <param name="providerLocatorCode">The provider locator code.</param>
        /// <exception cref="System.ArgumentNullException">When either the Provider Code or the Provider Locatory Code is null.</exception>
        /// <exception cref="System.ArgumentException">When the provided Provider Code or the Provider Locator Code is invalid</exception>
        public RetrieveUniversalRecordReservationsRequest(string providerCode, string providerLocatorCode)
            : base()
        {
            Verify.ArgumentIsNotNullOrEmpty("providerCode", providerCode);
            Verify.ArgumentIsNotNullOrEmpty("providerLocatorCode", providerLocatorCode);

            // The provider locator code is validated only when the provider code passes, so at
            // most one message is thrown.
            string error = ValidationHelper.ValidateProviderCode(providerCode);

            if (string.IsNullOrEmpty(error))
            {
                error = ValidationHelper.ValidateProviderLocatorCode(providerLocatorCode);
            }

            if (!string.IsNullOrEmpty(error))
            {
                throw new ArgumentException(error);
            }

            // Both values are assigned only after both have passed validation, so a throw leaves
            // no partly built request behind.
            ProviderCode = providerCode;
            ProviderLocatorCode = providerLocatorCode;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the provider code for the reservation to retrieve.
        /// </summary>
        public string ProviderCode { get; private set; }

        /// <summary>
        /// Gets the provider locator code to the reservation to retrieve.
        /// </summary>
        public string ProviderLocatorCode { get; private set; }

        /// <summary>
        /// Gets the universal record locator code to retrieve (or null if this is not being set).
        /// </summary>
        public string UniversalRecordLocatorCode { get; private set; }
        #endregion
    }
}
