using System;
using System.Globalization;
using GarrinoEnums = Fenvato.TravelData.Factory.Garrino.EnumHelper;

namespace Fenvato.TravelData.Factory.Elsavan
{
    /// <summary>
    /// Turns the codes of the Elsavan answers into the TravelData enumerations. Codes are read
    /// without regard to case or surrounding blanks; an unknown or empty code gives the
    /// enumeration's unknown (or default) value. The codes the Elsavan and Garrino hosts share
    /// (distance units, duration units, global indicators) are read by the Garrino converters.
    /// </summary>
    public static class EnumHelper
    {
        private static string Normalize(string code)
        {
            return (code ?? string.Empty).Trim().ToUpper(CultureInfo.InvariantCulture);
        }

        /// <summary>A numeric code that is a value of the enumeration, as that value.</summary>
        private static bool TryNumeric<T>(string code, out T value) where T : struct
        {
            int number;
            if (int.TryParse(code, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) && Enum.IsDefined(typeof(T), number))
            {
                value = (T)Enum.ToObject(typeof(T), number);
                return true;
            }

            value = default(T);
            return false;
        }

        internal static TravelScreenPreferenceType ConvertToTravelScreenPreferenceType(this string code)
        {
            switch (Normalize(code))
            {
                case "B": return TravelScreenPreferenceType.Business;
                case "P": return TravelScreenPreferenceType.Personal;
                case "M": return TravelScreenPreferenceType.Merged;
                default: return TravelScreenPreferenceType.Unknown;
            }
        }

        /// <summary>I includes the preferred carriers, E excludes them (as in the request's AirVIncExcInd).</summary>
        internal static TravelScreenCarrierPreferenceType ConvertToTravelScreenCarrierPreferenceType(string code)
        {
            switch (Normalize(code))
            {
                case "I": return TravelScreenCarrierPreferenceType.IncludeCarriers;
                case "E": return TravelScreenCarrierPreferenceType.ExcludeCarriers;
                default: return TravelScreenCarrierPreferenceType.NoPreference;
            }
        }

        /// <summary>The inside availability option is the number of the source.</summary>
        internal static AvailabilitySource ConvertToAirAvailabilitySource(string code)
        {
            AvailabilitySource source;
            return TryNumeric(Normalize(code), out source) ? source : AvailabilitySource.Unknown;
        }

        /// <summary>The reverse of the availability type codes sent (A, B, C... U).</summary>
        internal static AvailabilityType ConvertToAirAvailabilityType(string code)
        {
            foreach (AvailabilityType type in Enum.GetValues(typeof(AvailabilityType)))
            {
                if (type != AvailabilityType.Unknown && type.ToCode() == Normalize(code))
                {
                    return type;
                }
            }

            return AvailabilityType.Unknown;
        }

        /// <summary>X cancelled, D departed, P past its departure time, N no classes, B boarding.</summary>
        internal static FlightStatus ConvertToFlightStatus(string code)
        {
            switch (Normalize(code))
            {
                case "X": return FlightStatus.Canceled;
                case "D": return FlightStatus.Departed;
                case "P": return FlightStatus.PastScheduledDeparture;
                case "N": return FlightStatus.NoClassesReturned;
                case "B": return FlightStatus.Boarding;
                default: return FlightStatus.OperationalOrUnknown;
            }
        }

        internal static GlobalIndicator ConvertToGlobalIndicator(string code)
        {
            return GarrinoEnums.ConvertToGlobalIndicator(Normalize(code));
        }

        /// <summary>The reverse of the cabin codes sent: Y, W, C, F, P, and * for the booked cabin.</summary>
        internal static ClassOfService ConvertToClassOfService(string code)
        {
            switch (Normalize(code))
            {
                case "Y": return ClassOfService.Economy;
                case "W": return ClassOfService.PremiumEconomy;
                case "C": return ClassOfService.Business;
                case "F": return ClassOfService.First;
                case "P": return ClassOfService.PremiumFirst;
                case "*": return ClassOfService.AsBooked;
                default: return ClassOfService.Unknown;
            }
        }

        /// <summary>The guarantee codes of the model's HotelRoomGuarantee: G, D and P.</summary>
        internal static HotelRoomGuarantee ConvertToHotelRoomGuarantee(string code)
        {
            switch (Normalize(code))
            {
                case "G": return HotelRoomGuarantee.Guarantee;
                case "D": return HotelRoomGuarantee.Deposit;
                case "P": return HotelRoomGuarantee.Prepayment;
                default: return HotelRoomGuarantee.Unspecified;
            }
        }

        /// <summary>The form of payment id of a booking file or ticket, by code or by the host's number.</summary>
        internal static TypeOfPayment ConvertToTypeOfPayment(string code)
        {
            switch (Normalize(code).TrimStart('0'))
            {
                case "1": case "CA": case "CASH": return TypeOfPayment.Cash;
                case "2": case "CK": case "CHECK": return TypeOfPayment.Cheque;
                case "6": case "CC": return TypeOfPayment.CreditCard;
                case "3": case "NR": case "NONREF": return TypeOfPayment.NonRef;
                case "4": case "MS": return TypeOfPayment.Miscellaneous;
                case "5": case "IN": case "INV": return TypeOfPayment.Invoice;
                case "7": case "GR": case "GTR": return TypeOfPayment.GovernmentRequest;
                case "10": case "DB": return TypeOfPayment.DebitCard;
                case "13": case "EX": return TypeOfPayment.Exchange;
                case "14": case "MO": return TypeOfPayment.MoneyOrder;
                case "15": case "TC": return TypeOfPayment.TravelersCheck;
                case "AR": return TypeOfPayment.AccountsReceivable;
                case "AG": return TypeOfPayment.Agent;
                case "BSP": return TypeOfPayment.BSP;
                case "99": case "FF": case "FT": return TypeOfPayment.Freeform;
                default: return TypeOfPayment.Unknown;
            }
        }

        internal static DistanceUnit ConvertToDistanceUnit(this string code)
        {
            return GarrinoEnums.ConvertToDistanceUnit(Normalize(code));
        }

        internal static DurationMeasure ConvertToDurationMeasure(this string code)
        {
            return GarrinoEnums.ConvertToDurationMeasure(Normalize(code));
        }

        /// <summary>The reverse of the one letter location codes sent; A is an airport terminal too.</summary>
        internal static CarPickupLocation ConvertToCarLocation(this string code)
        {
            return GarrinoEnums.ConvertToCarLocation(Normalize(code));
        }

        /// <summary>The car index answer names the suburbs with two letters (NS, ES, SS, WS) and S for any suburb.</summary>
        internal static CarPickupLocation ConvertToCarLocationForCarIndex(this string code)
        {
            switch (Normalize(code))
            {
                case "NS": return CarPickupLocation.NorthSuburban;
                case "ES": return CarPickupLocation.EastSuburban;
                case "SS": return CarPickupLocation.SouthSuburban;
                case "WS": return CarPickupLocation.WestSuburban;
                case "S": return CarPickupLocation.Suburban;
                default: return ConvertToCarLocation(code);
            }
        }

        /// <summary>D (or DY) daily, E weekend, W (or WK) weekly, M monthly, H hourly, P package, T total, Z base.</summary>
        internal static CarRateType ConvertToCarRateType(this string code)
        {
            switch (Normalize(code))
            {
                case "D": case "DY": return CarRateType.Daily;
                case "E": case "WE": return CarRateType.Weekend;
                case "W": case "WK": return CarRateType.Weekly;
                case "M": case "MO": return CarRateType.Monthly;
                case "H": case "HR": return CarRateType.Hourly;
                case "P": case "PK": return CarRateType.Package;
                case "T": return CarRateType.Total;
                case "Z": return CarRateType.Base;
                default: return CarRateType.NotSet;
            }
        }

        /// <summary>The reverse of the rate category codes sent.</summary>
        internal static CarRateCategory ConvertToCarRateCategory(this string code)
        {
            string normalized = Normalize(code);
            foreach (CarRateCategory category in Enum.GetValues(typeof(CarRateCategory)))
            {
                if (category != CarRateCategory.Any && category.ToCode() == normalized)
                {
                    return category;
                }
            }

            return CarRateCategory.Any;
        }

        /// <summary>
        /// The charge unit of a car rental charge, as its number or as N (no charge), P
        /// (percentage), R (rental), C (contract), H (hour), D (day), W (week), M (month).
        /// </summary>
        internal static CarRentalChargeType ConvertToCarRentalChargeType(this string code)
        {
            string normalized = Normalize(code);
            CarRentalChargeType chargeType;
            if (TryNumeric(normalized, out chargeType))
            {
                return chargeType;
            }

            switch (normalized)
            {
                case "P": return CarRentalChargeType.Percentage;
                case "R": return CarRentalChargeType.PerRental;
                case "C": return CarRentalChargeType.PerContract;
                case "H": return CarRentalChargeType.PerHour;
                case "D": return CarRentalChargeType.PerDay;
                case "W": return CarRentalChargeType.PerWeek;
                case "M": return CarRentalChargeType.PerMonth;
                default: return CarRentalChargeType.NoCharge;
            }
        }

        /// <summary>Whether a surcharge is in the base rate (B) or the total (T), as a letter or its number.</summary>
        internal static CarRentalSurchargeIncludedType ConvertToCarRentalSurchargeIncludedType(this string code)
        {
            string normalized = Normalize(code);
            CarRentalSurchargeIncludedType included;
            if (TryNumeric(normalized, out included))
            {
                return included;
            }

            switch (normalized)
            {
                case "B": return CarRentalSurchargeIncludedType.IncludedInBaseRate;
                case "T": return CarRentalSurchargeIncludedType.IncludedInTotalRate;
                default: return CarRentalSurchargeIncludedType.NotIncluded;
            }
        }

        /// <summary>
        /// The one way rental rule: N back to the rental location only, Y allowed, R allowed with
        /// restrictions, L to specified locations, S same state, T same state with a fee, C same
        /// city, F same city with a fee.
        /// </summary>
        internal static AllowedDropLocation ConvertToAllowedDropLocation(this string code)
        {
            switch (Normalize(code))
            {
                case "N": return AllowedDropLocation.ReturnToRentalLocation;
                case "Y": return AllowedDropLocation.CanBeDroppedOff;
                case "R": return AllowedDropLocation.CanBeDroppedOffWithRestrictions;
                case "L": return AllowedDropLocation.ReturnToSpecifiedLocationOnly;
                case "S": return AllowedDropLocation.ReturnToSameState;
                case "T": return AllowedDropLocation.ReturnToSameStateWithPossibleFee;
                case "C": return AllowedDropLocation.ReturnToSameCity;
                case "F": return AllowedDropLocation.ReturnToSameCityWithPossibleFee;
                default: return AllowedDropLocation.Unknown;
            }
        }

        /// <summary>A deposit of a number of days (D), a fixed amount (A) or a percentage of the total (P).</summary>
        internal static DepositCalculationRule ConvertToDepositCalculationRule(this string code)
        {
            switch (Normalize(code))
            {
                case "A": return DepositCalculationRule.FixedAmount;
                case "P": return DepositCalculationRule.PercentageOfTotalAmount;
                default: return DepositCalculationRule.NumberOfDays;
            }
        }

        /// <summary>INS an infant on its own seat, INF an infant on a lap; any other code is not an infant code.</summary>
        public static InfantSeatingType ConvertToInfantSeatingType(string code)
        {
            switch (Normalize(code))
            {
                case "INS": return InfantSeatingType.WithSeat;
                case "INF": return InfantSeatingType.WithoutSeat;
                default: return InfantSeatingType.Unknown;
            }
        }
    }
}
