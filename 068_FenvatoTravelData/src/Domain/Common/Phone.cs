using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// Encapsulates anything to do with a providers phone number
    /// </summary>
    public class Phone : IEquatable<Phone>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Phone"/> class.
        /// </summary>
        /// <param name="number">The number (MIN LENGTH: 6,MAX LENGTH: 28</param>
        public Phone(string number)
        {
            Verify.ArgumentIsNotNullOrEmpty("number", number);
            // An invalid number throws; the object is never built with an unvalidated number.
            var errorString = ValidationHelper.ValidatePhoneNumber(number);
            if (string.IsNullOrEmpty(errorString))
            {
                Number = number;
            }
            else
            {
                throw new ArgumentException(errorString);
            }
        }

        /// <summary>
        /// Gets the number (MIN LENGTH: 6, MAX LENGTH: 28).
        /// </summary>
        /// <value>The number.</value>
        public string Number { get; private set; }
        
        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        /// <value>The key.</value>
        public string Key { get; internal set; }

        /// <summary>
        /// Gets or sets the type (MAX LENGTH: 1).
        /// Valid Values are C = Central, H = Home, B = Trip Building, A = AIX
        /// </summary>
        /// <value>The type.</value>
        public string Type { get; internal set; }

        /// <summary>
        /// Gets or sets the location (MAX LENGTH: 1000).
        /// </summary>
        /// <value>The location.</value>
        public string Location { get; internal set; }

        /// <summary>
        /// Gets or sets the country code (2 LENGTH).
        /// </summary>
        /// <value>The country code.</value>
        public string CountryCode { get; internal set; }

        /// <summary>
        /// Gets or sets the area code.
        /// </summary>
        /// <value>The area code.</value>
        public string AreaCode { get; internal set; }

        /// <summary>
        /// Gets or sets the extension.
        /// </summary>
        /// <value>The extension.</value>
        public string Extension { get; internal set; }

        /// <summary>
        /// Gets or sets the text (MAX LENGTH: 160).
        /// </summary>
        /// <value>The text.</value>
        public string Text { get; internal set; }

        private ReadOnlyCollection<string> _readOnlyProviderReservationReferences;
        private List<string> _underlyingProviderReservationReferences;
        private List<string> UnderlyingProviderReservationReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingProviderReservationReferences,
                                                                           ref _readOnlyProviderReservationReferences);
                return _underlyingProviderReservationReferences;
            }
        }

        /// <summary>
        /// Gets the provider reservation references.
        /// </summary>
        /// <value>The provider reservation references.</value>
        public ReadOnlyCollection<string> ProviderReservationReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingProviderReservationReferences,
                                                                           ref _readOnlyProviderReservationReferences);
                return _readOnlyProviderReservationReferences;
            }
        }

        /// <summary>
        /// Adds the provider reservation reference.
        /// </summary>
        /// <param name="providerReservationReference">The provider reservation reference.</param>
        /// <returns>An error string, returns null if there are no errors.</returns>
        /// <exception cref="System.ArgumentNullException">providerReservationReference</exception>
        /// <exception cref="System.ArgumentException">Provider Reservation Information has already reached its maximum limit of 400.</exception>
        public string AddProviderReservationReference(string providerReservationReference)
        {
            Verify.ArgumentIsNotNullOrEmpty("providerReservationReference", providerReservationReference);

            // References are not format-checked; only null, empty and the 400 limit apply.
            var retVal = UnderlyingProviderReservationReferences.ValidateMaximumInCollection("Provider Reservation Information", "Reference", 1, 400);
            if (string.IsNullOrEmpty(retVal))
            {
                UnderlyingProviderReservationReferences.Add(providerReservationReference);
            }

            return retVal;
        }

        /// <summary>
        /// Adds the provider reservation references.
        /// </summary>
        /// <param name="providerReservationReferences">The provider reservation references.</param>
        /// <returns>An error string, returns null if there are no errors.</returns>
        /// <exception cref="System.ArgumentNullException">providerReservationReferences</exception>
        /// <exception cref="System.ArgumentException">Provider Reservation Information has already reached its maximum limit of 400.</exception>
        public string AddProviderReservationReference(ICollection<string> providerReservationReferences)
        {
            Verify.ArgumentIsNotNull("providerReservationReferences", providerReservationReferences);

            // The batch is all-or-nothing against the 400 limit; null items inside it are added as
            // given.
            var retVal = UnderlyingProviderReservationReferences.ValidateMaximumInCollection("Provider Reservation Information", "Reference", providerReservationReferences.Count, 400);
            if (string.IsNullOrEmpty(retVal))
            {
                UnderlyingProviderReservationReferences.AddRange(providerReservationReferences);
            }

            return retVal;
        }

        #region IEquatable<Phone> Members

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other" /> parameter; otherwise, false.
        /// </returns>
        public bool Equals(Phone other)
        {
            if (other == null)
            {
                return false;
            }

            // The getter always creates the list, so the null branch is not reached and references
            // compare in order with SequenceEqual.
            return this.AreaCode == other.AreaCode &&
                   this.CountryCode == other.CountryCode &&
                   this.Extension == other.Extension &&
                   this.Key == other.Key &&
                   this.Location == other.Location &&
                   this.Number == other.Number &&
                   (this.ProviderReservationReferences == null && other.ProviderReservationReferences == null ||
                    this.ProviderReservationReferences != null &&
                    this.ProviderReservationReferences.SequenceEqual(other.ProviderReservationReferences)) &&
                   this.Text == other.Text &&
                   this.Type == other.Type;
        }

        #endregion

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object" /> is equal to the current <see cref="T:System.Object" />.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object" /> to compare with the current <see cref="T:System.Object" />.</param>
        /// <returns>
        /// true if the specified <see cref="T:System.Object" /> is equal to the current <see cref="T:System.Object" />; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            var other = obj as Phone;
            if (other == null)
            {
                // Equals is overridden without GetHashCode, so equal phones may hash differently.
                return this == obj;
            }
            return Equals(other);
        }
    }
}
