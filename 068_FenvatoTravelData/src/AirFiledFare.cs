/*
 * Holds one filed fare quote: amounts with their currencies and decimal places, ticketing dates,
 * fare construction, taxes, fees, passengers and per-segment fare details. It also defines small
 * value types for a fare's passenger and for one of its segments. Most setters are internal, so
 * these objects are filled inside this assembly and read elsewhere. Collections are exposed as
 * read-only wrappers over internal lists, or as read-only collections assigned whole. Each type
 * defines value equality field by field, and nested lists are compared in order with
 * SequenceEqual, so segments compare through AirFiledFareSegment.Equals.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security.Principal;
using Fenvato.TravelData.Domain.Common;

namespace Fenvato.TravelData
{
    public sealed class AirFiledFare : IEquatable<AirFiledFare>
    {
        /// <summary>
        /// Internal, so only code in this assembly creates fares; it starts the passenger and fee
        /// lists empty so Passengers and Fees can be read before anything is added.
        /// </summary>
        internal AirFiledFare()
        {
            PassengerList = new List<Person>();
            FeeList = new List<FeeInfo>();
        }

        public bool FareIsManual { get; internal set; }
        public bool FareIsComputerGenerated { get; internal set; }
        public bool FareIsGuaranteed { get; internal set; }
        public bool FareIsEligibleForAdmReview { get; internal set; }
        public DateTime LastDateToTicket { get; internal set; }
        public DateTime TrueLastDateToTicket { get; internal set; }
        public DateTime FilingDate { get; internal set; }
        public string LastDateToPurchaseTicketInfo { get; set; }
        /// <summary>
        /// Amounts are doubles, with a DecimalPlaces value kept beside each one; for base, total
        /// and equivalent amounts that count also takes part in equality, for the net fare it does
        /// not.
        /// </summary>
        public double BaseAmount { get; internal set; }
        public string BaseAmountCurrency { get; internal set; }
        public int BaseAmountDecimalPlaces { get; set; }
        public double TotalAmount { get; internal set; }
        public string TotalAmountCurrency { get; internal set; }
        public string TotalAmountComments { get; internal set; }
        public int TotalAmountDecimalPlaces { get; set; }
        /// <summary>
        /// Nullable: equality treats two missing equivalent amounts as equal, and a missing one as
        /// different from any value.
        /// </summary>
        public double? EquivalentAmount { get; internal set; }
        public string EquivalentAmountCurrency { get; internal set; }
        public int EquivalentAmountDecimalPlaces { get; set; }
        public double TaxAmount { get; internal set; }

        /// <summary>
        /// Reads TotalAmountCurrency on every call, so setting the total currency also changes the
        /// tax currency, and its check in Equals always agrees with the total-currency check.
        /// </summary>
        public string TaxCurrency { get { return TotalAmountCurrency; } }

        public string StoredQuote { get; set; }

        public string FareConstruction { get; internal set; }

        public ReadOnlyCollection<AirTax> Taxes { get; internal set; }

        public ReadOnlyCollection<string> FareTaxes { get; internal set; }

        public PassengerType PassengerType { get; internal set; }

        public string SpecificPassengerTypeCode
        {
            get;
            internal set;
        }

        public bool IsNetFare { get; internal set; }

        public string NetFareCurrency { get; internal set; }

        public double NetFareAmount { get; internal set; }

        public int NetFareAmountDecimalPlaces { get; set; }

        public bool IsAgencyPrivateFare { get; internal set; }

        public bool IsAirlinePrivateFare { get; internal set; }

        /// <summary>
        /// Builds a new read-only wrapper on each call; the wrapper reflects later changes to
        /// PassengerList, but callers cannot add or remove through it.
        /// </summary>
        public ReadOnlyCollection<Person> Passengers { get { return PassengerList.AsReadOnly(); } }

        /// <summary>
        /// Wraps SegmentInformationList in the same way, so that list must be assigned before this
        /// property is read.
        /// </summary>
        public ReadOnlyCollection<AirFiledFareSegment> SegmentInformation
        {
            get
            {
                return SegmentInformationList.AsReadOnly();
            }
        }

        public ReadOnlyCollection<string> FareNotes { get; internal set; }
        public string BankerBuyersRate { get; internal set; }
        public GrandFeeTotal GrandFeeTotalInfo { get; internal set; }
        public ReadOnlyCollection<FeeInfo> Fees { get { return FeeList.AsReadOnly(); } }
        public string TourCode { get; internal set; }
        public ReadOnlyCollection<PassengerFacilityCharge> PassengerFacilityCharges { get; internal set; }
        public ReadOnlyCollection<AirTax> ZpTaxes { get; internal set; }

        #region Internal properties

        /// <summary>
        /// Backing lists for the read-only views above; code in this assembly fills them, and
        /// Equals compares these lists directly.
        /// </summary>
        internal List<AirFiledFareSegment> SegmentInformationList { get; set; }

        internal List<Person> PassengerList { get; set; }

        internal List<FeeInfo> FeeList { get; set; }

        #endregion

        #region IEquatable

        /// <summary>
        /// Strings compare with ordinal ==. Doubles use Equals, so they must match exactly: 0.1+0.2
        /// and 0.3 differ, while NaN equals NaN. DateTimes compare ticks only. A collection pair
        /// counts as equal when both are null, or when both hold equal elements in the same order;
        /// an empty list and null differ. Fields outside this chain do not affect equality, for
        /// example FareIsEligibleForAdmReview, BankerBuyersRate, GrandFeeTotalInfo, ZpTaxes,
        /// PassengerFacilityCharges, FormOfPaymentRestrictions, TicketFareType and the private-fare
        /// flags.
        /// </summary>
        public bool Equals(AirFiledFare other)
        {
            if (other == null)
            {
                return false;
            }

            // SequenceEqual uses the default comparer of each element type, so Person, AirTax and
            // FeeInfo lists compare through those types' own Equals, and segment lists through
            // AirFiledFareSegment.Equals. The check is order-sensitive: the same passengers listed
            // in a different order make two fares unequal.
            if (other.BaseAmount.Equals(BaseAmount) &&
                other.BaseAmountCurrency == BaseAmountCurrency &&
                other.BaseAmountDecimalPlaces == BaseAmountDecimalPlaces &&
                other.EquivalentAmount == EquivalentAmount &&
                other.EquivalentAmountCurrency == EquivalentAmountCurrency &&
                other.EquivalentAmountDecimalPlaces == EquivalentAmountDecimalPlaces &&
                other.FareConstruction == FareConstruction &&
                other.FareIsComputerGenerated == FareIsComputerGenerated &&
                other.FareIsGuaranteed == FareIsGuaranteed &&
                other.FareIsManual == FareIsManual &&
                ((FareNotes == null && other.FareNotes == null) || (FareNotes != null && other.FareNotes != null && other.FareNotes.SequenceEqual(FareNotes))) &&
                other.FilingDate == FilingDate &&
                other.IsNetFare == IsNetFare &&
                other.LastDateToTicket == LastDateToTicket &&
                other.NetFareAmount.Equals(NetFareAmount) &&
                other.NetFareCurrency == NetFareCurrency &&
                ((PassengerList == null && other.PassengerList == null) || (PassengerList != null && other.PassengerList != null && other.PassengerList.SequenceEqual(PassengerList))) &&

                // We were seeing issues with AirFiledFare's of different passenger types being returned as equivalent, which
                // was problematic with Smartpoint. It was recommended to compare the property they were using.
                other.PassengerType == PassengerType &&

                ((SegmentInformationList == null && other.SegmentInformationList == null) || (SegmentInformationList != null && other.SegmentInformationList != null && other.SegmentInformationList.SequenceEqual(SegmentInformationList))) &&
                other.SpecificPassengerTypeCode == SpecificPassengerTypeCode &&
                other.TaxAmount.Equals(TaxAmount) &&
                other.TaxCurrency == TaxCurrency &&
                ((Taxes == null && other.Taxes == null) || (Taxes != null && other.Taxes != null && other.Taxes.SequenceEqual(Taxes))) &&
                other.TotalAmount.Equals(TotalAmount) &&
                other.TotalAmountCurrency == TotalAmountCurrency &&
                other.TotalAmountDecimalPlaces == TotalAmountDecimalPlaces &&
                other.TrueLastDateToTicket == TrueLastDateToTicket &&
                other.QuoteType == QuoteType &&
                other.TourCode == TourCode &&
				other.StoredQuote == StoredQuote &&
                 ((FareTaxes == null && other.FareTaxes == null) || (FareTaxes != null && other.FareTaxes != null && other.FareTaxes.SequenceEqual(FareTaxes))) &&
                ((FeeList == null && other.FeeList == null) || (FeeList != null && other.FeeList != null && other.FeeList.SequenceEqual(FeeList)))
                )
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Gives the same result as the typed overload for AirFiledFare arguments; for null or any
        /// other type it falls back to a reference comparison, which is false because this instance
        /// is never the argument.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as AirFiledFare;

            if (other == null)
            {
                return this == obj;
            }

            return Equals(other);
        }

        /// <summary>
        /// Built only from fields that Equals compares, so equal fares give equal hash codes.
        /// </summary>
        public override int GetHashCode()
        {
            // Each step computes hash*31 plus the next field's hash, starting from 17, and
            // unchecked lets it wrap on overflow instead of throwing. Fares that differ only in
            // amounts or taxes land on the same hash, which is allowed since Equals still tells
            // them apart.
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + PassengerType.GetHashCode();
                hash = hash * 31 + (SpecificPassengerTypeCode == null ? 0 : SpecificPassengerTypeCode.GetHashCode());
                hash = hash * 31 + (TotalAmountCurrency == null ? 0 : TotalAmountCurrency.GetHashCode());
                hash = hash * 31 + FilingDate.GetHashCode();
                return hash;
            }
        }

        #endregion

        /// <summary>
        /// Not compared in Equals and not used in the hash code.
        /// </summary>
        public bool PrivateFareQuoted { get; internal set; }

        public string FormOfPaymentRestrictions { get; internal set; }

        /// <summary>
        /// Internal, so outside callers cannot read it, yet Equals compares it: two fares that look
        /// identical through the public surface can still be unequal.
        /// </summary>
        internal string QuoteType { get; set; }
        
        /// <summary>
        /// Builds a short label from three parts. The first is the specific passenger type code
        /// when PassengerType is PassengerTypeCode, otherwise PassengerType's own text. Then come
        /// the total currency and the total amount. For example code "XYZ", currency "USD" and
        /// amount 250.5 give "XYZ - USD 250.5". A null code gives " - USD 250.5". The amount uses
        /// the current culture, so some cultures print "250,5".
        /// </summary>
        public override string ToString()
        {
            var text = string.Empty;
            if (PassengerType == TravelData.PassengerType.PassengerTypeCode)
            {
                text = SpecificPassengerTypeCode + " - ";
            }
            else
            {
                text = PassengerType.ToString() + " - ";
            }

            text = text + TotalAmountCurrency + " " + TotalAmount.ToString();

            return text;
        }

        public string TicketFareType { get; set; }
    }

    /// <summary>
    /// Ticketing state of one passenger on a filed fare; its constructor is internal, so only this
    /// assembly creates instances.
    /// </summary>
    public sealed class AirFiledFarePassenger : IEquatable<AirFiledFarePassenger>
    {
        #region Constructor

        internal AirFiledFarePassenger()
        {
        }

        #endregion

        public Person Passenger { get; internal set; }

        public string FareGuaranteeCode { get; internal set; }

        public bool HasBeenTicketed { get; internal set; }

        public string TicketNumber { get; internal set; }

        public bool ElectronicTicket { get; internal set; }
        /// <summary>
        /// Equal when both flags, the guarantee code, the ticket number and the passenger all
        /// match; passengers compare through Person.Equals, with two nulls counting as equal and a
        /// single null as different.
        /// </summary>
        public bool Equals(AirFiledFarePassenger other)
        {
            if (other == null)
            {
                return false;
            }

            if (other.ElectronicTicket == ElectronicTicket &&
                other.FareGuaranteeCode == FareGuaranteeCode &&
                other.HasBeenTicketed == HasBeenTicketed &&
                ((Passenger == null && other.Passenger == null) || (Passenger != null && other.Passenger != null && other.Passenger.Equals(Passenger))) &&
                other.TicketNumber == TicketNumber)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Delegates to the typed overload; null or an argument of another type yields false
        /// through the reference check.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as AirFiledFarePassenger;

            if (other == null)
            {
                return this == obj;
            }

            return Equals(other);
        }

       
    }

    /// <summary>
    /// Fare details for one segment of the fare; unlike the fare itself it has a public constructor
    /// and public setters, so any caller can build or change one.
    /// </summary>
    public sealed class AirFiledFareSegment : IEquatable<AirFiledFareSegment>
    {
        #region Constructor

        public AirFiledFareSegment()
        {

        }

        #endregion

        public int SegmentNumber { get; set; }

        public int RelativeSegmentNumber { get; set; }

        public DateTime? NotValidBeforeDate { get; set; }

        public DateTime? NotValidAfterDate { get; set; }

        public string FareBasis { get; set; }

        public string NetFareBasis { get; set; }

        public string TicketDesignator { get; set; }

        public string BaggageAllowance { get; set; }

        public string AccountCode { get; set; }

        public bool PFQuoted { get; set; }

        public string SegmentTypeIndicator { get; set; }

		public string StopOver { get; set; }
		public string FareBasisTktDesignator { get; set; }

		/// <summary>
		/// Compares all thirteen properties: strings ordinally and case-sensitively, and the
		/// optional validity dates with both missing counting as equal. Because fares compare
		/// segment lists in order, a segment that differs only in SegmentNumber still makes two
		/// fares unequal.
		/// </summary>
		public bool Equals(AirFiledFareSegment other)
        {
            if (other == null)
            {
                return false;
            }

            if (other.AccountCode == AccountCode &&
                other.BaggageAllowance == BaggageAllowance &&
                other.FareBasis == FareBasis &&
                other.NetFareBasis == NetFareBasis &&
                other.NotValidAfterDate == NotValidAfterDate &&
                other.NotValidBeforeDate == NotValidBeforeDate &&
                other.PFQuoted == PFQuoted &&
                other.RelativeSegmentNumber == RelativeSegmentNumber &&
                other.SegmentNumber == SegmentNumber &&
                other.TicketDesignator == TicketDesignator &&
                other.SegmentTypeIndicator == SegmentTypeIndicator &&
                other.StopOver == StopOver &&
                other.FareBasisTktDesignator == FareBasisTktDesignator
                )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same null and other-type handling as the fare's object overload: such arguments give
        /// false.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as AirFiledFareSegment;

            if (other == null)
            {
                return this == obj;
            }

            return Equals(other);
        }
    }
}
