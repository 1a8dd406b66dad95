#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Domain.Common;

#endregion

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>An object encapsulating air pricing information.</summary>
    public class AirPricePoint
    {
        /// <summary>
        /// Three collections are each kept as a private list with a read-only public view. Only the
        /// Add methods below can change them.
        /// </summary>
        private ReadOnlyCollection<AirPricingInfo> _readOnlyAirPricingInfos;
        private List<AirPricingInfo> _underlyingAirPricingInfos;

        private ReadOnlyCollection<Fenvato.TravelData.Domain.Common.PriceInfo> _readOnlyPriceInfos;
        private List<Fenvato.TravelData.Domain.Common.PriceInfo> _underlyingPriceInfos;

        private ReadOnlyCollection<Common.ResultMessage> _readOnlyResultMessages;
        private List<Fenvato.TravelData.Domain.Common.ResultMessage> _underlyingResultMessages;

        /// <summary>
        /// Internal callers reach each list through its property so the helper has prepared the
        /// list before it is used.
        /// </summary>
        private List<AirPricingInfo> UnderlyingAirPricingInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirPricingInfos, ref _readOnlyAirPricingInfos);
                return _underlyingAirPricingInfos;
            }
        }

        private List<Fenvato.TravelData.Domain.Common.PriceInfo> UnderlyingPriceInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPriceInfos, ref _readOnlyPriceInfos);
                return _underlyingPriceInfos;
            }
        }

        private List<Fenvato.TravelData.Domain.Common.ResultMessage> UnderlyingResultMessages
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingResultMessages, ref _readOnlyResultMessages);
                return _underlyingResultMessages;
            }
        }

        /// <summary>Air price point key</summary>
        public string Key { get; internal set; }

        /// <summary>A <see cref="System.Collections.ObjectModel.ReadOnlyCollection">list</see> of <see cref="AirPricingInfo">AirPricingInfo</see> objects.</summary>
        public ReadOnlyCollection<AirPricingInfo> AirPricingInfos
        {
            get
            {
                // The same helper call as in the private property keeps the returned view tied to
                // the list the Add methods fill.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirPricingInfos, ref _readOnlyAirPricingInfos);
                return _readOnlyAirPricingInfos;
            }
        }

        /// <summary>A <see cref="System.Collections.ObjectModel.ReadOnlyCollection">list</see> of <see cref="Fenvato.TravelData.Domain.Common.PriceInfo">PriceInfo</see> objects.</summary>
        public ReadOnlyCollection<Fenvato.TravelData.Domain.Common.PriceInfo> Prices
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPriceInfos, ref _readOnlyPriceInfos);
                return _readOnlyPriceInfos;
            }
        }

        /// <summary>A <see cref="System.Collections.ObjectModel.ReadOnlyCollection">list</see> of <see cref="Fenvato.TravelData.Domain.Common.ResultMessage">ResultMessage</see> objects.</summary>
        public ReadOnlyCollection<Common.ResultMessage> ResultMessages
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingResultMessages, ref _readOnlyResultMessages);
                return _readOnlyResultMessages;
            }
        }

        /// <summary>Adds air pricing information to the result.</summary>
        /// <param name="airPricingInfos">A <see cref="System.Collections.ICollection"/> of <see cref="AirPricingInfo">AirPricingInfo</see> objects.</param>
        /// <returns>A <see cref="string">string</see> containing an error message if the addition is not successful.</returns>
        public string AddAirPricingInfo(ICollection<AirPricingInfo> airPricingInfos)
        {
            // There is no single-item overload for pricing infos, so callers wrap one item in a
            // collection.
            Verify.ArgumentIsNotNull("airPricingInfos", airPricingInfos);

            // The current count, the batch size and the limit of 400 are passed together, so an
            // oversized batch is refused as a whole.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirPricingInfos, string.Empty, "AirPricingInfo", airPricingInfos.Count, 400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingAirPricingInfos.AddRange(airPricingInfos);
            }

            return errorMessage;
        }

        /// <summary>Add air result messages.</summary>
        /// <param name="airResultMessages">A <see cref="System.Collections.ICollection"/> of
        /// <see cref="Fenvato.TravelData.Domain.Common.ResultMessage">ResultMessage</see> results.</param>
        /// <returns>A <see cref="string">string</see> containing an error message if the addition is not successful.</returns>
        public string AddAirResultMessage(ICollection<Common.ResultMessage> airResultMessages)
        {
            Verify.ArgumentIsNotNull("airResultMessages", airResultMessages);

            // This call passes "Air Pricing" as its context string, where every other check here
            // passes an empty string. The returned message can therefore differ in wording.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingResultMessages, "Air Pricing", "ResultMessage", airResultMessages.Count, 400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                // An empty collection passes validation and adds nothing.
                UnderlyingResultMessages.AddRange(airResultMessages);
            }

            return errorMessage;
        }

        ///<summary>Add a pricing result.</summary>
        /// <param name="priceInfo">A <see cref="Fenvato.TravelData.Domain.Common.PriceInfo">PriceInfo</see>
        /// result.</param>
        /// <returns>A <see cref="string">string</see> containing an error message if the addition is not successful.</returns>
        public string AddPricingInfo(Common.PriceInfo priceInfo)
        {
            Verify.ArgumentIsNotNull("priceInfo", priceInfo);

            // The single item counts as 1 toward the 400 limit shared with the collection
            // overload.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingPriceInfos, string.Empty, "PriceInfo", 1, 400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingPriceInfos.Add(priceInfo);
            }

            return errorMessage;
        }

        /// <summary>Add price information.</summary>
        /// <param name="priceInfos">A <see cref="System.Collections.ICollection"/> of <see cref="PriceInfo">PriceInfo</see> objects to add.</param>
        /// <returns>A <see cref="string">string</see> containing an error message if the addition is not successful.</returns>
        public string AddPricingInfo(ICollection<Fenvato.TravelData.Domain.Common.PriceInfo> priceInfos)
        {
            Verify.ArgumentIsNotNull("priceInfos", priceInfos);

            // Both PriceInfo overloads share one list, so items added singly and in batches count
            // toward the same 400.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingPriceInfos, string.Empty, "PriceInfo", priceInfos.Count, 400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingPriceInfos.AddRange(priceInfos);
            }

            return errorMessage;
        }
    }
}
