using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Request
{
    /// <summary>
    /// Represents contract for the email request which is responsible for getting the email into
    /// the PNR.
    /// </summary>
    public class EmailRequest : IEquatable<EmailRequest>
    {
        /// <summary>
        /// The reference list stays null until first accessed, and the helper then creates it
        /// together with its read-only wrapper.
        /// </summary>
        private ReadOnlyCollection<string> _readOnlyProviderReservationReferences;
        private List<string> _underlyingProviderReservationReferences;

        /// <summary>
        /// Initializes a new instance of the <see cref="EmailRequest"/> class.
        /// </summary>
        /// <param name="emailId">The email id.</param>
        /// <exception cref="System.ArgumentNullException">When the email ID is null.</exception>
        public EmailRequest(string emailId)
        {
            // This constructor leaves the comment, type and key null, and equality below compares
            // those nulls like any other value.
            Verify.ArgumentIsNotNullOrEmpty("emailId", emailId);
            EmailId = emailId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EmailRequest"/> class.
        /// </summary>
        /// <param name="emailId">The email id.</param>
        /// <param name="comment">A comment to include in the email.</param>
        /// <param name="type">The type of recipient. Valid values are P-primary, or
        /// BY-booked by. A length limit of up to 128 characters.</param>
        /// <exception cref="System.ArgumentNullException">When the Email ID, the Comment or the Type is null.</exception>
        /// <exception cref="System.ArgumentException">When the Type length is greater than 128 characters.</exception>
        public EmailRequest(string emailId, string comment, string type)
        {
            // Parameter validation.
            Verify.ArgumentIsNotNullOrEmpty("emailId", emailId);
            Verify.ArgumentIsNotNullOrEmpty("comment", comment);
            Verify.ArgumentIsNotNullOrEmpty("type", type);

            // The length limit is checked only after the type is known to be non-empty, so the
            // length check cannot fail on null.
            if (type.Length > 128)
            {
                throw new ArgumentException("The Type property cannot be greater than 128 characters.");
            }

            EmailId = emailId;
            Comment = comment;
            Type = type;
        }

        /// <summary>
        /// Gets the email id.
        /// </summary>
        /// <value>The email id.</value>
        public string EmailId { get; private set; }

        /// <summary>
        /// Gets the comment.
        /// </summary>
        /// <value>The comment.</value>
        public string Comment { get; internal set; }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public string Type { get; internal set; }

        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <value>The key.</value>
        public string Key { get; internal set; }

        /// <summary>
        /// Gets the provider reservation references.
        /// </summary>
        /// <value>The provider reservation references.</value>
        public ReadOnlyCollection<string> ProviderReservationReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingProviderReservationReferences, ref _readOnlyProviderReservationReferences);
                return _readOnlyProviderReservationReferences;
            }
        }

        /// <summary>
        /// Additions and equality go through this property so that both sides have an existing list
        /// before any comparison is made.
        /// </summary>
        private List<string> UnderlyingProviderReservationReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingProviderReservationReferences, ref _readOnlyProviderReservationReferences);
                return _underlyingProviderReservationReferences;
            }
        }

        /// <summary>
        /// Adds the provider reservation reference.
        /// </summary>
        /// <param name="providerReservationReference">The provider reservation reference.</param>
        /// <returns>Will return an Error string if something goes wrong else will return an empty string after successful execution</returns>
        public string AddProviderReservationReference(string providerReservationReference)
        {
            // The reference itself is not checked here, so null or empty references can be stored;
            // only the count limit of 400 is enforced.
            string error = ValidationHelper.ValidateMaximumInCollection(UnderlyingProviderReservationReferences, 
                                "Provider Reservation Information", "Reference", 1, 400);
            if (string.IsNullOrEmpty(error))
            {
                UnderlyingProviderReservationReferences.Add(providerReservationReference);
            }
            return error;
        }

        /// <summary>
        /// Adds the provider reservation reference.
        /// </summary>
        /// <param name="providerReservationReferences">The provider reservation references.</param>
        /// <returns>Will return an Error string if something goes wrong else will return an empty string after successful execution</returns>
        public string AddProviderReservationReference(ICollection<string> providerReservationReferences)
        {
            // A null collection is not checked before its count is read, unlike the other add
            // methods.
            string error = ValidationHelper.ValidateMaximumInCollection(UnderlyingProviderReservationReferences, 
                                "Provider Reservation Information", "Reference", providerReservationReferences.Count, 400);
            if (string.IsNullOrEmpty(error))
            {
                UnderlyingProviderReservationReferences.AddRange(providerReservationReferences);
            }
            return error;
        }

        #region Equality Members

        /// <summary>
        /// A null argument is never equal; every scalar property and both views of the reference
        /// list must match.
        /// </summary>
        public bool Equals(EmailRequest other)
        {
            if (other == null)
            {
                return false;
            }

            // References are compared in order, so the same references added in a different order
            // are not equal.
            return this.Comment == other.Comment 
                && this.EmailId == other.EmailId
                && this.Key == other.Key
                && this.UnderlyingProviderReservationReferences.SequenceEqual(other.UnderlyingProviderReservationReferences)
                && this.ProviderReservationReferences.SequenceEqual(other.ProviderReservationReferences)
                && this.Type == other.Type;
        }

        /// <summary>
        /// When the object is not an EmailRequest, the result falls back to reference equality,
        /// which is false for any non-null object of another type.
        /// </summary>
        public override bool Equals(object obj)
        {
            EmailRequest request = obj as EmailRequest;

            if (request == null)
            {
                return ((object)this == obj);
            }

            return this.Equals(request);
        }

        #endregion
    }
}
