namespace Fenvato.TravelData.Domain.Merchandising
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;

    using Fenvato.TravelData.Domain.Common;
    using Fenvato.TravelData.Domain.Enumerations;
    using Fenvato.TravelData.Helpers;

    /// <summary>
    /// This entity represents the segments that are applicable for each result message.
    /// </summary>
    public class ApplicableSegment
    {
        /// <summary>
        /// Backing field for the read only option service references collection.
        /// </summary>
        private ReadOnlyCollection<string> _readOnlyOptionalServiceReferences;

        /// <summary>
        /// Backing field for the option service references collection.
        /// </summary>
        private List<string> _underlyingOptionalServiceReferences;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicableSegment"/> class with a result message.
        /// </summary>
        /// <param name="key">Result message key.</param>
        /// <param name="code">Code.</param>
        /// <param name="messageType">Message type.</param>
        public ApplicableSegment(string key, int code, MessageType messageType)
            : this(key, new ResultMessage(code, messageType))
        {
            // The chained constructor has already validated and assigned the key, so this repeats
            // that work with the same input.
            Key = KeyGenerationHelper.ValidateKey(key);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicableSegment"/> class with a result message.
        /// </summary>
        /// <param name="key">Result message key.</param>
        /// <param name="responseMessage">Result message.</param>
        public ApplicableSegment(string key, ResultMessage responseMessage)
        {
            // Every result-message constructor requires a message; only the constructors taking
            // references alone leave ResponseMessage null.
            Verify.ArgumentIsNotNull("responseMessage", responseMessage);
            Key = KeyGenerationHelper.ValidateKey(key);
            ResponseMessage = responseMessage;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicableSegment"/> class with an optional service reference.
        /// </summary>
        /// <param name="key">Result message key.</param>
        /// <param name="optionalServiceReference">An optional service reference.</param>
        public ApplicableSegment(string key, string optionalServiceReference)
        {
            // A single reference must be non-empty, while the collection overload below checks
            // only that the collection is not null.
            Verify.ArgumentIsNotNullOrEmpty("optionalServiceReference", optionalServiceReference);
            Key = KeyGenerationHelper.ValidateKey(key);
            // Unlike the collection overload, this direct add skips the 400-entry cap; that is
            // harmless here because the list starts empty.
            UnderlyingOptionalServiceReferences.Add(optionalServiceReference);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicableSegment"/> class with an optional service reference.
        /// </summary>
        /// <param name="key">Result message key.</param>
        /// <param name="optionalServiceReferences">A collection of optional service reference.</param>
        public ApplicableSegment(string key, ICollection<string> optionalServiceReferences)
        {
            Verify.ArgumentIsNotNull("optionalServiceReferences", optionalServiceReferences);
            Key = KeyGenerationHelper.ValidateKey(key);
            // The collection goes through the capped add, but its returned error message is
            // discarded, so more than 400 references yields a segment with no references rather
            // than an exception.
            AddOptionalServiceReference(optionalServiceReferences);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicableSegment"/> class with both a result message and
        /// an optional service reference.
        /// </summary>
        /// <param name="key">Result message key.</param>
        /// <param name="responseMessage">Result message.</param>
        /// <param name="optionalServiceReference">An optional service reference.</param>
        public ApplicableSegment(string key, ResultMessage responseMessage, string optionalServiceReference)
        {
            Verify.ArgumentIsNotNull("responseMessage", responseMessage);
            Verify.ArgumentIsNotNullOrEmpty("optionalServiceReference", optionalServiceReference);
            Key = KeyGenerationHelper.ValidateKey(key);
            ResponseMessage = responseMessage;
            UnderlyingOptionalServiceReferences.Add(optionalServiceReference);
        }

        /// <summary>
        /// Gets the unique key the result message belongs to.
        /// </summary>
        /// <value>Result message key.</value>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1721:PropertyNamesShouldNotMatchGetMethods",
            Justification = "Adding a key getter method name will create more confusion.")]
        public string Key { get; private set; }

        /// <summary>
        /// Gets the unique key to identify the flight in the itinerary.
        /// </summary>
        /// <value>Itinerary reference.</value>
        public string ItineraryReference { get; internal set; }

        /// <summary>
        /// Gets a read only collection of optional service references.
        /// </summary>
        /// <value>Optional service references.</value>
        public ReadOnlyCollection<string> OptionalServiceReferences
        {
            [SuppressMessage(
                "Microsoft.Performance",
                "CA1811:AvoidUncalledPrivateCode",
                Justification = "The property is used in unit tests.")]
            get
            {
                // Both backing fields are created lazily by the helper on first access from either
                // getter, so the read-only view and the mutable list stay paired.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(
                    ref _underlyingOptionalServiceReferences, ref _readOnlyOptionalServiceReferences);
                return _readOnlyOptionalServiceReferences;
            }
        }

        /// <summary>
        /// Gets result message describing the results of the scenario.
        /// </summary>
        /// <value>Result message.</value>
        public ResultMessage ResponseMessage { get; private set; }

        /// <summary>
        /// Gets the list of underlying list of optional service reference.
        /// </summary>
        /// <value>List of underlying list of optional service reference.</value>
        private List<string> UnderlyingOptionalServiceReferences
        {
            [SuppressMessage(
                "Microsoft.Performance",
                "CA1811:AvoidUncalledPrivateCode",
                Justification = "Used when encapsulating Optional Service Reference list.")]
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(
                    ref _underlyingOptionalServiceReferences, ref _readOnlyOptionalServiceReferences);
                return _underlyingOptionalServiceReferences;
            }
        }

        /// <summary>
        /// Adds an optional service reference to the collection.
        /// </summary>
        /// <param name="optionalServiceReference">An optional service reference object.</param>
        /// <returns>Error message in case the value could not be added.</returns>
        public string AddOptionalServiceReference(string optionalServiceReference)
        {
            Verify.ArgumentIsNotNullOrEmpty("optionalServiceReference", optionalServiceReference);

            // The new entries are counted against the existing ones, checking that current count
            // plus 1 does not exceed 400. On failure the message is returned and nothing is added.
            string validationResult = ValidationHelper.ValidateMaximumInCollection(
                UnderlyingOptionalServiceReferences,
                string.Empty,
                "OptionalServiceReference",
                1,
                400);
            if (string.IsNullOrEmpty(validationResult))
            {
                UnderlyingOptionalServiceReferences.Add(optionalServiceReference);
            }

            return validationResult;
        }

        /// <summary>
        /// Adds optional service references to the collection.
        /// </summary>
        /// <param name="optionalServiceReferences">A collection of optional service references.</param>
        /// <returns>Error message in case the values could not be added.</returns>
        public string AddOptionalServiceReference(ICollection<string> optionalServiceReferences)
        {
            Verify.ArgumentIsNotNull("optionalServiceReferences", optionalServiceReferences);

            // The check is all-or-nothing: with 399 already stored, adding 2 fails and none of the
            // entries are added. Items inside the collection are not checked for null or empty.
            string validationResult = ValidationHelper.ValidateMaximumInCollection(
                UnderlyingOptionalServiceReferences,
                string.Empty,
                "OptionalServiceReference",
                optionalServiceReferences.Count,
                400);

            if (string.IsNullOrEmpty(validationResult))
            {
                UnderlyingOptionalServiceReferences.AddRange(optionalServiceReferences);
            }

            return validationResult;
        }
    }
}
