namespace Fenvato.TravelData.Domain.Merchandising
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Fenvato.TravelData.Helpers;

    /// <summary>
    /// Additional modifiers specific to Ancillary catalog and purchase.
    /// </summary>
    [SuppressMessage(
        "Microsoft.Design",
        "CA1062:Validate arguments of public methods",
        Justification = "The parameter legality checks are done inside the constructor.")]
    public class MerchandisingOptionalServiceModifier
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MerchandisingOptionalServiceModifier"/> class.
        /// </summary>
        /// <param name="carrierCode">Carrier code of the modifier.</param>
        /// <param name="key">Optional service modifier key.</param>
        /// <param name="serviceGroupCode">Service group code.</param>
        /// <param name="serviceSubCode">Service sub code.</param>
        /// <param name="travelDate">Travel date.</param>
        public MerchandisingOptionalServiceModifier(string carrierCode, string key, string serviceGroupCode, string serviceSubCode, DateTime travelDate)
        {
            Verify.ArgumentIsNotNullOrEmpty("carrierCode", carrierCode);
            Verify.ArgumentIsNotNullOrEmpty("serviceGroupCode", serviceGroupCode);
            Verify.ArgumentIsNotNullOrEmpty("serviceSubCode", serviceSubCode);

            // The key is validated before the carrier code format is checked, so a bad key
            // surfaces first.
            Key = KeyGenerationHelper.ValidateKey(key);

            // A carrier code that passes the empty check but fails the format check is turned into
            // an ArgumentException carrying the helper's message.
            string validationResult = ValidationHelper.ValidateCarrierCode(carrierCode);
            if (!string.IsNullOrEmpty(validationResult))
            {
                throw new ArgumentException(validationResult);
            }

            CarrierCode = carrierCode;
            ServiceGroupCode = serviceGroupCode;
            ServiceSubCode = serviceSubCode;
            // ServiceSubGroupCode is not a constructor parameter and stays null until internal
            // code sets it.
            TravelDate = travelDate;
        }

        /// <summary>
        /// Gets carrier code of the optional service modifier.
        /// </summary>
        /// <value>Carrier code.</value>
        public string CarrierCode { get; private set; }

        /// <summary>
        /// Gets the optional service modifier key.
        /// </summary>
        /// <value>Optional service modifier key.</value>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1721:PropertyNamesShouldNotMatchGetMethods",
            Justification = "Adding a key getter method name will create more confusion.")]
        public string Key { get; private set; }

        /// <summary>
        /// Gets the service group code of the optional service modifier.
        /// </summary>
        /// <value>Service group code.</value>
        public string ServiceGroupCode { get; private set; }

        /// <summary>
        /// Gets the service sub group code of the optional service modifier.
        /// </summary>
        /// <value>Service sub group code.</value>
        public string ServiceSubGroupCode { get; internal set; }

        /// <summary>
        /// Gets the service sub code of the optional service modifier.
        /// </summary>
        /// <value>Service sub code.</value>
        public string ServiceSubCode { get; private set; }

        /// <summary>
        /// Gets the travel date of the optional service modifier.
        /// </summary>
        /// <value>Travel date.</value>
        public DateTime TravelDate { get; private set; }
    }
}
