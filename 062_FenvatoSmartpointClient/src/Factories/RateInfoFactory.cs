/*
 * Converts one HotelRoom from an availability response into a RateInfo, deriving commission,
 * refundability, guarantee, prices, bed types and rate type. Prices are kept as strings that join
 * the currency code to the invariant-culture amount. The total and daily rate are filed under a
 * single "Default" currency entry, and the daily rate serves as both the stored and the displayed
 * price. An unlisted guarantee value makes Create throw, while a malformed bed type code only
 * yields null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fenvato.Core.Domain;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.SmartpointClient.Factories.Interfaces;
using Fenvato.TravelData;

namespace Fenvato.SmartpointClient.Factories
{
    /// <summary>
    /// Creates the instance of the <see cref="IRateInfoFactory"/> which generates a <see cref="RateInfo"/> based on the given <see cref="TravelData.HotelRoom"/>.
    /// </summary>
    public class RateInfoFactory : IRateInfoFactory
    {
        #region Implementation of IRateInfoFactory

        /// <inheritdoc />
        public RateInfo Create(HotelRoom room, ISearchParameters searchParameters)
        {
            var rateDescriptions = room.RateDescription?.ToArray();
            var rateAccessCode = room.MultiLevelRateCode;
            var pricing = room.Pricing;
            var rules = room.Rules;

            // Without search parameters the rate type is Other. Otherwise RateTypeHelper receives
            // a flag that is true when any negotiated or consortium code is marked as a master
            // code, with null code lists counting as none.
            var rateType = searchParameters != null
                ? RateTypeHelper.GetRateType(
                    rateAccessCode,
                    rateDescriptions,
                    searchParameters.NegotiatedCodes?.Any(c => c.IsMasterCode) == true || searchParameters.ConsortiumCodes?.Any(c => c.IsMasterCode) == true,
                    searchParameters)
                : RateType.Other;

            // A room without rules is treated as non-commissionable and refundable; commission is
            // also assumed when HotelRateIncludeCommission is "D". Total prefers the amount
            // including taxes and surcharges and falls back to the one including taxes only.
            // Pricing is read with Any here, so it must not be null, unlike in GetRate.
            var info = new RateInfo
            {
                RatePlanType = room.RateCode,
                RateAccessCode = rateAccessCode,
                Commission = new RateCommission { IsCommissionable = rules?.Commission == true || rules?.HotelRateIncludeCommission == "D" },
                GuaranteeType = GetGuaranteeType(room.Guarantee),
                RefundableIndicator = rules?.Nonrefundable != true,
                Total = pricing.Any(p => p.RateType == HotelRateType.ApproximateTotalIncludingTaxesAndSurcharges) ? GetRate(pricing, HotelRateType.ApproximateTotalIncludingTaxesAndSurcharges) : GetRate(pricing, HotelRateType.ApproximateTotalIncludingTaxes),
                DailyRate = GetRate(pricing, HotelRateType.PerNight),
                RateType = rateType,
                BedType = GetBedTypes(room.BedType),
                RateName = rateDescriptions != null ? string.Join(", ", rateDescriptions) : string.Empty,
                DailyRatePrices = new Dictionary<DailyRatePriceType, string>()
            };

            // Prices carry no separate currency key, so both go under the fixed "Default" entry,
            // reusing the Total and DailyRate strings already set.
            info.Currency = "Default";
            info.RatePrices = new Dictionary<string, RatePrices>{{info.Currency, new RatePrices{ Total = info.Total, DailyRate = info.DailyRate }}};
            
            // includes both the daily rate prices.
            info.DailyRatePrices[DailyRatePriceType.Stored] = info.DailyRate;
            info.DailyRatePrices[DailyRatePriceType.Displayed] = info.DailyRate;

            return info;
        }

        #endregion

        /// <summary>
        /// Returns the first price of the requested type as the currency code followed by the
        /// amount; for example, code "USD" and 129.5 give "USD129.5". A null currency leaves just
        /// "129.5", and a missing price or a null collection gives null.
        /// </summary>
        private static string GetRate(System.Collections.ObjectModel.ReadOnlyCollection<HotelRoomPricing> pricing, HotelRateType type)
        {
            var price = pricing?.FirstOrDefault(p => p.RateType == type);

            return price == null ? null : $"{price.Currency?.Code}{price.Amount.ToString(CultureInfo.InvariantCulture)}";
        }

        /// <summary>
        /// Deposit maps to None. Any value not listed throws ArgumentOutOfRangeException, which
        /// propagates out of Create.
        /// </summary>
        private static GuaranteeType GetGuaranteeType(HotelRoomGuarantee guarantee)
        {
            switch (guarantee)
            {
                case HotelRoomGuarantee.Deposit:
                    return GuaranteeType.None;
                case HotelRoomGuarantee.DepositRequiredHonored:
                    return GuaranteeType.HonouredDeposit;
                case HotelRoomGuarantee.Guarantee:
                    return GuaranteeType.GuaranteedByHotel;
                case HotelRoomGuarantee.GuaranteedHonored:
                    return GuaranteeType.CreditCardGuaranteed;
                default:
                    throw new ArgumentOutOfRangeException(nameof(guarantee), guarantee, null);
            }
        }

        /// <summary>
        /// Reads a three-character code: the first character is not used, the second must be a
        /// digit giving the bed count, and the third a letter giving the bed type. "A2K" gives a
        /// single entry, King with 2. A wrong length, a non-digit count or an unlisted letter gives
        /// null rather than an empty dictionary.
        /// </summary>
        private static Dictionary<BedType, byte> GetBedTypes(string bedType)
        {
            if (string.IsNullOrWhiteSpace(bedType) || bedType.Length != 3)
            {
                return null;
            }

            var bedTypesByType = new Dictionary<BedType, byte>();

            var bedChars = bedType.ToArray();

            if (!byte.TryParse(bedChars[1].ToString(), out byte numBeds))
            {
                return null;
            }

            BedType bedTypeEnum;

            // Letters are matched case-sensitively; 'D' maps to QueenDouble and 'T' to Double.
            switch (bedChars[2])
            {
                case 'D':
                    bedTypeEnum = BedType.QueenDouble;
                    break;
                case 'K':
                    bedTypeEnum = BedType.King;
                    break;
                case 'Q':
                    bedTypeEnum = BedType.Queen;
                    break;
                case 'T':
                    bedTypeEnum = BedType.Double;
                    break;
                case 'S':
                    bedTypeEnum = BedType.SofaBed;
                    break;
                default:
                    bedTypeEnum = BedType.Unknown;
                    break;
            }

            if (bedTypeEnum == BedType.Unknown)
            {
                return null;
            }

            bedTypesByType.Add(bedTypeEnum, numBeds);

            return bedTypesByType;
        }
    }
}
