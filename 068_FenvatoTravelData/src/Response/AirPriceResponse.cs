/*
 * Carries the itinerary being priced together with up to 16 AirPriceResult entries, on top of
 * BaseResponse. Results sit in a private list reached through CommonHelper's initializer and are
 * shown read-only through PriceResults. The constructors set AirItinerary, which has no other
 * setter, and seed the list: a single result goes straight in, while a collection must be
 * non-empty and pass AddPriceResult, with a rejection turned into an ArgumentException. After
 * construction more results can be added, each add checking the incoming count against the cap and
 * returning the validation message.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Domain.Air;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

#endregion

namespace Fenvato.TravelData.Response
{
    public class AirPriceResponse : BaseResponse
    {
        /// <summary>
        /// Cap used by both AddPriceResult overloads, and therefore also by the collection
        /// constructor that calls one of them.
        /// </summary>
        private const int _maximumPriceResults = 16;
        private ReadOnlyCollection<AirPriceResult> _readOnlyAirPriceResults;
        private List<AirPriceResult> _underlyingAirPriceResults;

        private List<AirPriceResult> UnderlyingAirPriceResults
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirPriceResults, ref _readOnlyAirPriceResults);
                return _underlyingAirPriceResults;
            }
        }

        #region Constructors

        /// <summary>
        /// Leaves AirItinerary null and the result list empty; results can then come in only
        /// through AddPriceResult.
        /// </summary>
        public AirPriceResponse()
        {
        }

        public AirPriceResponse(AirItinerary airItinerary, AirPriceResult priceResult)
        {
            Verify.ArgumentIsNotNull("airItinerary", airItinerary);
            Verify.ArgumentIsNotNull("priceResult", priceResult);
            AirItinerary = airItinerary;
            // Appended directly with no limit check, as the only result this constructor adds.
            UnderlyingAirPriceResults.Add(priceResult);
        }

        public AirPriceResponse(AirItinerary airItinerary, ICollection<AirPriceResult> priceResults)
        {
            Verify.ArgumentIsNotNull("airItinerary", airItinerary);
            Verify.ArgumentIsNotNull("priceResults", priceResults);
            AirItinerary = airItinerary;
            // Checked before validation, so this constructor never returns a response without
            // results.
            if (priceResults.Count == 0)
            {
                throw new ArgumentException("Cannot create an AirPriceResponse with no AirPriceResults.");
            }
            // A non-empty validation message means the results were not added.
            string validationMessage = AddPriceResult(priceResults);
            if (!string.IsNullOrEmpty(validationMessage))
            {
                throw new ArgumentException(validationMessage);
            }
        }

        public AirItinerary AirItinerary { get; private set; }

        public ReadOnlyCollection<AirPriceResult> PriceResults
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirPriceResults, ref _readOnlyAirPriceResults);
                return _readOnlyAirPriceResults;
            }
        }

        /// <summary>
        /// Reads ResponseMessages from BaseResponse; a null list counts as having no errors, and
        /// any single message of type Error makes this true.
        /// </summary>
        public bool ContainsErrorMessages
        {
            get { return ResponseMessages != null && ResponseMessages.Any(rp => rp.Type == MessageType.Error); }
        }

        #endregion

        #region Validation/Adds

        public string AddPriceResult(AirPriceResult priceResult)
        {
            Verify.ArgumentIsNotNull("priceResult", priceResult);

            // The incoming count is 1 against the cap of 16; the result is appended only when the
            // message is null or empty.
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirPriceResults, string.Empty, "Air Price Result", 1, _maximumPriceResults);

            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingAirPriceResults.Add(priceResult);
            }

            return validationMessage;
        }

        public string AddPriceResult(ICollection<AirPriceResult> priceResults)
        {
            Verify.ArgumentIsNotNull("priceResults", priceResults);

            // The batch size is passed as the incoming count, so the batch is appended entirely or
            // not at all.
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirPriceResults, string.Empty, "Air Price Result", priceResults.Count, _maximumPriceResults);

            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingAirPriceResults.AddRange(priceResults);
            }

            return validationMessage;
        }

        #endregion
    }
}
