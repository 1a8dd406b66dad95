namespace Fenvato.TravelData.Domain.Merchandising
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using Fenvato.TravelData.Domain.Common;
    using Fenvato.TravelData.Domain.Enumerations;
    using Fenvato.TravelData.Helpers;

    /// <summary>
    ///This entity represents the merchandising itinerary of the flight.
    /// </summary>
    [SuppressMessage(
        "Microsoft.Design",
        "CA1062:Validate arguments of public methods",
        Justification = "The parameter legality checks are done inside the constructor.")]
    public class MerchandisingItinerary
    {
        /// <summary>
        /// Maximum number of passenger types and segments allowed.
        /// </summary>
        private const int _maximumMerchandisingPassengerTypesAndSegments = 15;

        /// <summary>
        /// Backing field for the read only brandid list.
        /// </summary>
        private ReadOnlyCollection<string> _readOnlyBrandIds;

        /// <summary>
        /// Backing field for the underlying brandid list.
        /// </summary>
        private List<string> _underlyingBrandIds;

        /// <summary>
        /// Backing field for the read only passenger type list.
        /// </summary>
        private ReadOnlyCollection<PassengerTypeInfo> _readOnlyPassengerTypes;

        /// <summary>
        /// Backing field for the underlying passenger type list.
        /// </summary>
        private List<PassengerTypeInfo> _underlyingPassengerTypes;

        /// <summary>
        /// Backing field for the read only merchandising segment list.
        /// </summary>
        private ReadOnlyCollection<MerchandisingSegment> _readOnlySegments;

        /// <summary>
        /// Backing field for the underlying merchandising segment list.
        /// </summary>
        private List<MerchandisingSegment> _underlyingSegments;

        /// <summary>
        /// Initializes a new instance of the <see cref="MerchandisingItinerary"/> class.
        /// </summary>
        /// <param name="key">Merchandising itinerary key.</param>
        /// <param name="brandId">Merchandising itinerary brand id.</param>
        /// <param name="passengerTypeInfo">Merchandising itinerary passenger type info.</param>
        /// <param name="segment">Merchandising itinerary segment.</param>
        public MerchandisingItinerary(string key, string brandId, PassengerTypeInfo passengerTypeInfo, MerchandisingSegment segment)
        {
            Verify.ArgumentIsNotNullOrEmpty("brandId", brandId);
            Verify.ArgumentIsNotNull("passengerTypeInfo", passengerTypeInfo);
            Verify.ArgumentIsNotNull("segment", segment);

            // The key is validated after the argument checks, so a null brand id is reported
            // before a bad key.
            Key = KeyGenerationHelper.ValidateKey(key);
            // Constructor adds bypass the caps of 400 brand ids and 15 passenger types; only
            // segments added through AddSegment are checked.
            UnderlyingBrandIds.Add(brandId);
            UnderlyingPassengerTypes.Add(passengerTypeInfo);
            UnderlyingSegments.Add(segment);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MerchandisingItinerary"/> class.
        /// </summary>
        /// <param name="key">Merchandising itinerary key.</param>
        /// <param name="brandId">Merchandising itinerary brand id.</param>
        /// <param name="passengerTypeInfo">Merchandising itinerary passenger type info.</param>
        /// <param name="segments">Merchandising itinerary segments.</param>
        public MerchandisingItinerary(string key, string brandId, PassengerTypeInfo passengerTypeInfo, ICollection<MerchandisingSegment> segments)
        {
            Verify.ArgumentIsNotNullOrEmpty("brandId", brandId);
            Verify.ArgumentIsNotNull("passengerTypeInfo", passengerTypeInfo);
            Verify.ArgumentIsNotNull("segments", segments);

            Key = KeyGenerationHelper.ValidateKey(key);
            UnderlyingBrandIds.Add(brandId);
            UnderlyingPassengerTypes.Add(passengerTypeInfo);
            // A segment collection larger than 15 is silently dropped here, since the returned
            // error message is ignored.
            AddSegment(segments);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MerchandisingItinerary"/> class.
        /// </summary>
        /// <param name="key">Merchandising itinerary key.</param>
        /// <param name="brandId">Merchandising itinerary brand id.</param>
        /// <param name="passengerTypeInfo">Merchandising itinerary passenger type info.</param>
        /// <param name="segments">Merchandising itinerary segments.</param>
        public MerchandisingItinerary(string key, ICollection<string> brandId, ICollection<PassengerTypeInfo> passengerTypeInfo, ICollection<MerchandisingSegment> segments)
        {
            // In this overload the key is validated first, before the collection arguments.
            key = KeyGenerationHelper.ValidateKey(key);
            Verify.ArgumentIsNotNull("brandId", brandId);
            Verify.ArgumentIsNotNull("passengerTypeInfo", passengerTypeInfo);
            Verify.ArgumentIsNotNull("segments", segments);

            Key = key;
            // These AddRange calls take the collections without a size check, without item null
            // checks and without any cap, so an itinerary can start with more than 15 passenger
            // types.
            UnderlyingBrandIds.AddRange(brandId);
            UnderlyingPassengerTypes.AddRange(passengerTypeInfo);
            // Segments are the only collection capped at construction; over 15 leaves the
            // itinerary with none.
            AddSegment(segments);
        }

        /// <summary>
        /// Gets a read only collection of Merchandising itinerary brand ids.
        /// </summary>
        /// <value>Brand id.</value>
        public ReadOnlyCollection<string> BrandIds
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingBrandIds, ref _readOnlyBrandIds);
                return _readOnlyBrandIds;
            }
        }

        /// <summary>
        /// Gets the Merchandising itinerary key.
        /// </summary>
        /// <value>Key of a Merchandising Itinerary.</value>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1721:PropertyNamesShouldNotMatchGetMethods",
            Justification = "Adding a key getter method name will create more confusion.")]
        public string Key { get; private set; }

        /// <summary>
        /// Gets a read only collection of passenger type info.
        /// </summary>
        /// <value>Pasenegr type info.</value>
        public ReadOnlyCollection<PassengerTypeInfo> PassengerTypes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(
                    ref _underlyingPassengerTypes,
                    ref _readOnlyPassengerTypes);
                return _readOnlyPassengerTypes;
            }
        }

        /// <summary>
        /// Gets a read only collection of merchandising segment.
        /// </summary>
        /// <value>Merchandising segment.</value>
        public ReadOnlyCollection<MerchandisingSegment> Segments
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(
                    ref _underlyingSegments,
                    ref _readOnlySegments);
                return _readOnlySegments;
            }
        }

        /// <summary>
        /// Gets the list of Merchandising itinerary brand id.
        /// </summary>
        /// <value>List of Merchandising itinerary brand id.</value>
        private List<string> UnderlyingBrandIds
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingBrandIds, ref _readOnlyBrandIds);
                return _underlyingBrandIds;
            }
        }

        /// <summary>
        /// Gets the list of Merchandising itinerary passenger type info.
        /// </summary>
        /// <value>List of Merchandising itinerary passenger type info.</value>
        private List<PassengerTypeInfo> UnderlyingPassengerTypes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(
                    ref _underlyingPassengerTypes,
                    ref _readOnlyPassengerTypes);
                return _underlyingPassengerTypes;
            }
        }

        /// <summary>
        /// Gets the list of Merchandising itinerary segment.
        /// </summary>
        /// <value>List of Merchandising itinerary segment.</value>
        private List<MerchandisingSegment> UnderlyingSegments
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(
                    ref _underlyingSegments,
                    ref _readOnlySegments);
                return _underlyingSegments;
            }
        }

        /// <summary>
        /// Adds a Merchandising itinerary brand id to the collection.
        /// </summary>
        /// <param name="brandId">Merchandising itinerary brand id.</param>
        /// <returns>Error message in case the value could not be added.</returns>
        public string AddBrandId(string brandId)
        {
            Verify.ArgumentIsNotNullOrEmpty("brandId", brandId);

            // No validation to check the brand id is valid or not.
            string validationResult = ValidationHelper.ValidateMaximumInCollection(
                UnderlyingBrandIds,
                string.Empty,
                "BrandId",
                1,
                400);
            if (string.IsNullOrEmpty(validationResult))
            {
                UnderlyingBrandIds.Add(brandId);
            }

            return validationResult;
        }

        /// <summary>
        /// Adds a Merchandising itinerary brand id to the collection.
        /// </summary>
        /// <param name="brandIds">Merchandising itinerary brand id.</param>
        /// <returns>Error message in case the brandId could not be added.</returns>
        public string AddBrandId(ICollection<string> brandIds)
        {
            Verify.ArgumentIsNotNull("brandIds", brandIds);

            // No validation to check the brand id is valid or not.
            string validationResult = ValidationHelper.ValidateMaximumInCollection(
                UnderlyingBrandIds,
                string.Empty,
                "BrandId",
                brandIds.Count,
                400);
            if (string.IsNullOrEmpty(validationResult))
            {
                UnderlyingBrandIds.AddRange(brandIds);
            }

            return validationResult;
        }

        /// <summary>
        /// Adds a merchandising itinerary passenger type info to the collection.
        /// </summary>
        /// <param name="passengerType">Merchandising itinerary passenger type info.</param>
        /// <returns>Error message in case the value could not be added.</returns>
        public string AddPassengerType(PassengerTypeInfo passengerType)
        {
            Verify.ArgumentIsNotNull("passengerType", passengerType);

            // Passenger types and segments share the same cap of 15; with 15 already stored,
            // further adds return an error and change nothing.
            string validationResult = ValidationHelper.ValidateMaximumInCollection(
                UnderlyingPassengerTypes,
                "PassengerType",
                "Info",
                1,
                _maximumMerchandisingPassengerTypesAndSegments);
            if (string.IsNullOrEmpty(validationResult))
            {
                UnderlyingPassengerTypes.Add(passengerType);
            }

            return validationResult;
        }

        /// <summary>
        /// Adds a merchandising itinerary passenger type info to the collection.
        /// </summary>
        /// <param name="passengerTypes">Merchandising itinerary passenger type info.</param>
        /// <returns>Error message in case the values could not be added.</returns>
        public string AddPassengerType(ICollection<PassengerTypeInfo> passengerTypes)
        {
            Verify.ArgumentIsNotNull("passengerTypes", passengerTypes);

            string validationResult = ValidationHelper.ValidateMaximumInCollection(
                UnderlyingPassengerTypes,
                "PassengerType",
                "Info",
                passengerTypes.Count,
                _maximumMerchandisingPassengerTypesAndSegments);

            if (string.IsNullOrEmpty(validationResult))
            {
                UnderlyingPassengerTypes.AddRange(passengerTypes);
            }

            return validationResult;
        }

        /// <summary>
        /// Adds a merchandising itinerary segment to the collection.
        /// </summary>
        /// <param name="segment">Merchandising itinerary segment.</param>
        /// <returns>Error message in case the value could not be added.</returns>
        public string AddSegment(MerchandisingSegment segment)
        {
            Verify.ArgumentIsNotNull("segment", segment);

            string validationResult = ValidationHelper.ValidateMaximumInCollection(
                UnderlyingSegments,
                "Merchandising",
                "Segment",
                1,
                _maximumMerchandisingPassengerTypesAndSegments);
            if (string.IsNullOrEmpty(validationResult))
            {
                UnderlyingSegments.Add(segment);
            }

            return validationResult;
        }

        /// <summary>
        /// Adds merchandising itinerary segments to the collection.
        /// </summary>
        /// <param name="segments">Merchandising itinerary segments.</param>
        /// <returns>Error message in case the values could not be added.</returns>
        public string AddSegment(ICollection<MerchandisingSegment> segments)
        {
            Verify.ArgumentIsNotNull("segments", segments);

            // All or nothing: 14 existing segments plus 2 more exceeds 15, so neither segment is
            // added.
            string validationResult = ValidationHelper.ValidateMaximumInCollection(
                UnderlyingSegments,
                "Merchandising",
                "Segment",
                segments.Count,
                _maximumMerchandisingPassengerTypesAndSegments);
            if (string.IsNullOrEmpty(validationResult))
            {
                UnderlyingSegments.AddRange(segments);
            }

            return validationResult;
        }
    }
}
