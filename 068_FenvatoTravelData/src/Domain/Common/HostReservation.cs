using System;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Common
{

    /// <summary>
    /// Provides a way to access the outside entity that will know how to retrieve more information about a reservation through the specified provider info.
    /// If CarrierReservationInfo is specified, then will need to use the more well known Carrier info.
    /// </summary>
    public class HostReservation
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="HostReservation" /> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="providerCode">The provider code (MIN LENGTH: 2, MAX LENGTH: 2).</param>
        /// <param name="providerLocatorCode">The provider locator code (MIN LENGTH: 6, MAX LENGTH: 6).</param>
        /// <exception cref="System.ArgumentNullException">
        /// Key
        /// or
        /// providerCode
        /// or
        /// providerLocatorCode
        /// </exception>
        public HostReservation(string key, string providerCode, string providerLocatorCode)
        {
            // The key is checked first, so a bad key fails before the provider codes are looked
            // at.
            Key = KeyGenerationHelper.ValidateKey(key);
            
            Verify.ArgumentIsNotNullOrEmpty("providerCode", providerCode);
            Verify.ArgumentIsNotNullOrEmpty("providerLocatorCode", providerLocatorCode);

            // Provider code is validated before the locator; only the first error found is thrown.
            var error = ValidationHelper.ValidateProviderCode(providerCode);
            if (string.IsNullOrEmpty(error))
            {
                error = ValidationHelper.ValidateProviderLocatorCode(providerLocatorCode);
            }

            if (!(string.IsNullOrEmpty(error)))
            {
                // Format errors are thrown here rather than returned, so an instance always holds
                // validated provider and locator codes.
                throw new ArgumentException(error);
            }
         
            ProviderCode = providerCode;
            ProviderLocatorCode = providerLocatorCode;
        }

        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <value>The key.</value>
        public string Key { get; private set; }
        
        /// <summary>
        /// Gets the provider code.
        /// </summary>
        /// <value>The provider code.</value>
        public string ProviderCode { get; private set; }
        
        /// <summary>
        /// Gets the provider locator code.
        /// </summary>
        /// <value>The provider locator code.</value>
        public string ProviderLocatorCode { get; private set; }

        /// <summary>
        /// Gets or sets the carrier code.
        /// </summary>
        /// <value>The carrier code.</value>
        public string CarrierCode { get; internal set; }

        /// <summary>
        /// Gets or sets the carrier locator code.
        /// </summary>
        /// <value>The carrier locator code.</value>
        public string CarrierLocatorCode { get; internal set; }

        /// <summary>
        /// Gets or sets the universal locator code.
        /// </summary>
        /// <value>The universal locator code.</value>
        public string UniversalLocatorCode { get; internal set; }
        
        /// <summary>
        /// Gets or sets the value whether the reservation is electronic ticket or not
        /// </summary>
        /// <value>The value whether the reservation is electronic ticket or not</value>
        public bool? IsElectronicTicket { get;  internal set; } //nullable for non-supporting providers
    }
}
