/*
 * Identifies a reservation held at a provider by provider code, locator code and supplier code,
 * optionally with a Name. The main constructor checks that every argument is present. It then runs
 * the provider, locator and supplier validators in that order, each only if the one before
 * returned no message, and throws the first message as an ArgumentException. Properties are
 * assigned only once every check passes. Dates, email, phone and key have internal setters for
 * code in the same assembly.
 */
using System;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Request;

namespace Fenvato.TravelData.Domain.Common
{
    public class ProviderReservationInfo
    {
        #region construction

        /// <summary>
        /// Builds the Name from the first and last names before delegating, so any checks in the
        /// Name constructor run before the codes are validated.
        /// </summary>
        public ProviderReservationInfo(string providerCode, string locatorCode, string supplierCode, string firstName, string lastName)
            : this(providerCode, locatorCode, supplierCode, new Name(firstName, lastName))
        {
        }

        public ProviderReservationInfo(string providerCode, string locatorCode, string supplierCode, Name name)
        {
            Verify.ArgumentIsNotNullOrEmpty("providerCode", providerCode);
            Verify.ArgumentIsNotNullOrEmpty("locatorCode", locatorCode);
            Verify.ArgumentIsNotNullOrEmpty("supplierCode", supplierCode);
            Verify.ArgumentIsNotNull("name", name);

            // Nested so that later validators are skipped once a message exists. validationMessage
            // then holds the first failure.
            string validationMessage = ValidationHelper.ValidateProviderCode(providerCode);

            if (string.IsNullOrEmpty(validationMessage))
            {
                validationMessage = ValidationHelper.ValidateLocatorCode(locatorCode);

                if (string.IsNullOrEmpty(validationMessage))
                {
                    validationMessage = ValidationHelper.ValidateSupplierCode(supplierCode);

                    if (string.IsNullOrEmpty(validationMessage))
                    {
                        LocatorCode = locatorCode;
                        ProviderCode = providerCode;
                        SupplierCode = supplierCode;
                        Name = name;
                    }
                }
            }

            // The single throw point for every validator failure. With an empty message it is
            // reached only after all checks passed and the properties were set.
            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ArgumentException(validationMessage);
            }
        }

        /// <summary>
        /// A lighter form: supplierCode is neither required nor validated and may be null, and Name
        /// stays null.
        /// </summary>
        public ProviderReservationInfo(string providerCode, string locatorCode, string supplierCode)
        {
            Verify.ArgumentIsNotNullOrEmpty("providerCode", providerCode);
            Verify.ArgumentIsNotNullOrEmpty("locatorCode", locatorCode);

            string validationMessage = ValidationHelper.ValidateProviderCode(providerCode);

            if (string.IsNullOrEmpty(validationMessage))
            {
                validationMessage = ValidationHelper.ValidateLocatorCode(locatorCode);

                if (string.IsNullOrEmpty(validationMessage))
                {
                    // Assigned only when both the provider and locator validators return no
                    // message.
                    LocatorCode = locatorCode;
                    ProviderCode = providerCode;
                    SupplierCode = supplierCode;
                }
            }

            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ArgumentException(validationMessage);
            }
        }

        #endregion

        #region public properties

        /// <summary>
        /// Required.  Pattern = ^[A-Z0-9]{2}$
        /// </summary>
        public string ProviderCode { get; private set; }

        /// <summary>
        /// Required.  The locator code of the provider reservation.  If the name of the person connected to the provider reservation, indicate
        /// the name through the supplier code.
        /// </summary>
        public string LocatorCode { get; private set; }

        /// <summary>
        /// Nullable, so an unset date can be told apart from a real one.
        /// </summary>
        public DateTime? CreatedDate { get; internal set; }

        public EmailRequest Email { get; internal set; }

        public DateTime? ModifiedDate { get; internal set; }

        public DateTime? HostCreatedDate { get; internal set; }

        public string ProviderReservationInfoKey { get; internal set; }

        public Name Name { get; private set; }

        public Phone Phone { get; internal set; }

        /// <summary>
        /// Required.
        /// <remarks>
        /// Elsavan/Apollo - Can include airlines, car companies, tour companies, Line Software, agents (travelers, agents, and clients), TA (travel agency), 
        /// and source of reservation (any code associated to a GDS).
        /// </remarks>
        /// </summary>
        public string SupplierCode { get; private set; }

        #endregion
    }
}
