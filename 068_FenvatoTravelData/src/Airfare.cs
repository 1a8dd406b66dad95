using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents an air fare.
    /// </summary>
    public sealed class Airfare
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Airfare"/> class.
        /// </summary>
        public Airfare()
        {
            // PassengerList and FeeInfos start empty and not null, because PassengerListAvailable,
            // Passengers, TaxAmount's neighbours ApproximateTotal and the fee totals read them
            // without a null check.
            PassengerList = new List<Person>();
            FeeInfos = new List<FeeInfo>();
        }

        /// <summary>
        /// Gets the last date to ticket applicable at time of pricing of this fare.
        /// </summary>
        /// <value>An instance of <see cref="DateTime"/> representing the last date to ticket of
        /// the airfare</value>
        public DateTime LastDateToTicket { get; internal set; }

        /// <summary>
        /// Gets the amount of the airfare, in the specified currency, excluding taxes.
        /// </summary>
        /// <value>The fare amount.</value>
        public double BaseAmount { get; set; }

        /// <summary>
        /// Gets the cuurency in which <see cref="BaseAmount"/> is expressed.
        /// </summary>
        /// <value>The currency code.</value>
        public string BaseAmountCurrency { get; set; }

        /// <summary>
        /// Gets the number of applicable decimal places in which the <see cref="BaseAmount"/> is expressed.
        /// </summary>
        /// <value>The number of applicable decimal places</value>
        public int BaseAmountDecimalPlaces { get; set; }

        /// <summary>
        /// Gets the amount of the airfare, in the specified currency, including taxes.
        /// </summary>
        /// <value>The fare amount.</value>
        public double TotalAmount { get; set; }

        /// <summary>
        /// Gets the cuurency in which <see cref="TotalAmount"/> is expressed.
        /// </summary>
        /// <value>The currency code.</value>
        public string TotalAmountCurrency { get; set; }

        /// <summary>
        /// Gets the number of applicable decimal places in which the <see cref="TotalAmount"/> is expressed.
        /// </summary>
        /// <value>The number of applicable decimal places</value>
        public int TotalAmountDecimalPlaces { get; set; }

        /// <summary>
        /// Gets the equivalent amount of the airfare, in the specified currency, including taxes.
        /// </summary>
        /// <value>The equivalent amount, or null if no converted amount information is present.</value>
        public double? EquivalentAmount { get; set; }

        /// <summary>
        /// Gets the cuurency in which <see cref="EquivalentAmount"/> is expressed.
        /// </summary>
        /// <value>The currency code.</value>
        public string EquivalentAmountCurrency { get; set; }

        /// <summary>
        /// Gets the number of applicable decimal places in which the <see cref="EquivalentAmount"/> is expressed.
        /// </summary>
        /// <value>The number of applicable decimal places</value>
        public int EquivalentAmountDecimalPlaces { get; set; }

        /// <summary>
        /// Subtracted from the total in TaxAmount, so this amount has to be in the same currency as
        /// TotalAmount for the tax figure to make sense.
        /// </summary>
        public double FeeOrRebateAmount { get; internal set; }

        public string FeeOrRebateCurrency { get; internal set; }

        public GrandFeeTotal GrandFeeTotalInfo { get; internal set; }

        /// <summary>
        /// Stored as given; it is set independently of TaxAmount and the two are never reconciled
        /// here.
        /// </summary>
        public double TotalTaxAmount { get; set; }

        public string TotalTaxAmountCurrency { get; set; }


        /// <summary>
        /// Gets the total taxes applicable.
        /// </summary>
        /// <value>The tax.</value>
        public double TaxAmount
        {

            // Equal to the total less the base amount and the fee or rebate

            get
            {

                // Starts from the filed base amount, which is replaced by the equivalent amount
                // only when that amount is present and positive. A null or zero EquivalentAmount
                // keeps BaseAmount.
                double baseAmount = this.BaseAmount;

                if (EquivalentAmount != null && EquivalentAmount > 0)
                {
                    baseAmount = (double)EquivalentAmount;
                }
                // For example, a total of 550, an equivalent amount of 480 and a fee of 20 give
                // 550 - 480 - 20 = 50 in tax. With no equivalent and a base of 500, the same total
                // and fee give 30.
                return (this.TotalAmount - baseAmount) - FeeOrRebateAmount;


            }

        }

        /// <summary>
        /// Gets the currency applied to taxes in the quoted fare.
        /// </summary>
        /// <value>A three-letter ISO currency code.</value>
        public string TaxCurrency
        {

            // Currency code is the same as that of the total
            get { return this.TotalAmountCurrency; }

        }

        /// <summary>
        /// Gets the total amount plus the per-passenger-type fee, computed on every read.
        /// </summary>
        public double ApproximateTotal
        {
            get
            {
                // When any fee comes from provider "ACH", no fee is added at all and the result
                // equals TotalAmount.
                var containsAch = this.FeeInfos.Any(fee => fee.ProviderCode == "ACH");
                // Converts the decimal fee sum using the invariant culture. Currencies are not
                // compared, so a fee in another currency is still added as a plain number.
                var fees = containsAch ? 0 : Convert.ToDouble(this.TotalFeeOrRebateForSinglePTC.Value, System.Globalization.CultureInfo.InvariantCulture);
                // For example, a total of 550.00 with distinct fees of 15 and 10 gives 575.00.
                var total = this.TotalAmount + (fees);
                return total;
            }
        }

        /// <summary>
        /// Gets the fare construction text associated with airfare.
        /// </summary>
        /// <value>The fare construction.</value>
        /// <seealso cref="AirFareManipulation.FareConstructText"/>
        public string FareConstruction { get; set; }

        /// <summary>
        /// Gets the indicator for ticketed / untickected fare.
        /// </summary>
        /// <value>The fare construction indicator.</value>
        public string TicketFareType { get; set; }


        /// <summary>
        /// Gets the indicator for fare construction indicator.
        /// </summary>
        /// <value>The fare construction indicator.</value>
        public string FareConstructInd { get; set; }

        /// <summary>
        /// Gets the information messages associated with <see cref="AirFareManipulationResponse"/>.
        /// </summary>
        /// <value>The information messages.</value>
        public Collection<InformationMessage> InformationMessages { get; set; }

        /// <summary>
        /// Gets the inforamtion associated with airfare.
        /// </summary>
        /// <value>An instance of <see cref="ReadOnlyCollection&lt;string&gt;"/>.</value>
        public ReadOnlyCollection<string> Information { get; internal set; }


        /// <summary>
        /// Gets the collection of taxes applicable to airfare.
        /// </summary>
        /// <value>The taxes.</value>
        /// <seealso cref="AirTax"/>
        public ReadOnlyCollection<AirTax> Taxes { get; set; }

        /// <summary>
        /// Gets the collection of ZP taxes applicable to airfare.
        /// </summary>
        /// <value>The zp taxes.</value>
        /// <seealso cref="AirTax"/>
        public ReadOnlyCollection<AirTax> Zptaxes { get; set; }

        /// <summary>
        /// Gets the passengers list.
        /// </summary>
        /// <value>The passenger list.</value>
        internal List<Person> PassengerList { get; set; }

        /// <summary>
        /// Gets a value indicating whether <see cref="Passengers"/> is available or not.
        /// </summary>
        /// <value><c>true</c> if <see cref="Passengers"/> is available; <c>false</c> otherwise.</value>
        public bool PassengerListAvailable
        {

            // The field may only be populated if the parent operation has been invoked with the appropriate parameters
            get { return this.PassengerList.Count != 0; }

        }

        /// <summary>
        /// Gets the passenger type used for pricing this airfare quote.
        /// </summary>
        /// <value>The type of the passenger.</value>
        public PassengerType PassengerType { get; internal set; }

        /// <summary>
        /// Gets the specific passenger type applicable when passenger type code is <see cref="PassengerType.PassengerTypeCode"/>.
        /// </summary>
        /// <value>The specific passenger type code.</value>
        /// <remarks>This property will be set if and only if the value of <see cref="PassengerType"/> 
        /// is <see cref="PassengerType.PassengerTypeCode"/>.</remarks>
        public string SpecificPassengerTypeCode { get; internal set; }

        /// <summary>
        /// Gets the passenger type used for pricing this airfare quote.
        /// </summary>
        /// <value>The type of the passenger.</value>
        public PassengerType RequestedPassengerType { get; internal set; }

        /// <summary>
        /// Gets the specific passenger type applicable when Requested passenger type code is <see cref="PassengerType.PassengerTypeCode"/>.
        /// </summary>
        /// <value>The specific passenger type code.</value>
        /// <remarks>This property will be set if and only if the value of <see cref="PassengerType"/> 
        /// is <see cref="PassengerType.PassengerTypeCode"/>.</remarks>
        public string RequestedSpecificPassengerTypeCode { get; internal set; }

        /// <summary>
        /// Gets the number of passengers this fare has been quoted for.
        /// </summary>
        /// <value>The number of passngers.</value>
        public int NumberOfPassengers { get; internal set; }


        /// <summary>
        /// Gets a collection containing the passengers this fare has been quoted for.
        /// </summary>
        /// <value>An instance of <see cref="ReadOnlyCollection&lt;Person&gt;"/> representing the passengers.</value>
        public ReadOnlyCollection<Person> Passengers
        {

            // Wraps the live list, so passengers added to PassengerList later are visible through
            // any wrapper already handed out.
            get { return this.PassengerList.AsReadOnly(); }

        }

        /// <summary>
        /// Gets the total price information, as provided by the airline.
        /// </summary>
        /// <value>The <see cref="Amount"/> representing the total price</value>
        internal Amount TotalPrice { get; set; }


        /// <summary>
        /// Gets the base price information, as provided by the airline.
        /// </summary>
        /// <value>An instance of <see cref="Amount"/> representing the base price.</value>
        internal Amount BasePrice { get; set; }

        /// <summary>
        /// Gets the change penality applicable for this fare, if any.
        /// </summary>
        /// <value>An instance of <see cref="Amount"/> representing the change penalty.</value>
        public Amount ChangePenalty { get; internal set; }

        /// <summary>
        /// Gets the cancellation penality applicable for this fare, if any.
        /// </summary>
        /// <value>An instance of <see cref="Amount"/> representing the cancel penalty.</value>
        public Amount CancelPenalty { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether this instance is refundable.
        /// </summary>
        /// <value><c>true</c> if this instance is refundable; otherwise, <c>false</c>.</value>
        public bool IsRefundable { get; internal set; }

        /// <summary>
        /// Gets the type of the electronic ticket.
        /// </summary>
        /// <value>The type of the electronic ticket.</value>
        public ElectronicTicketType ElectronicTicketType { get; internal set; }

        /// <summary>
        /// Gets the carrier that is plating this fare.
        /// </summary>
        /// <value>The code of the plating carrier.</value>
        public string PlatingCarrier { get; set; }

        /// <summary>
        /// Gets the latest time that the fare can be ticketed.
        /// </summary>
        /// <value>The latest ticketing time.</value>
        public string LatestTicketingTime { get; internal set; }

        /// <summary>
        /// Gets the last date to purchase ticket.
        /// </summary>
        /// <value>The last date to purchase ticket.</value>
        public DateTime? LastDateToPurchaseTicket { get; internal set; }


        /// <summary>
        /// Gets the collection of fare components that make up the airfare.
        /// </summary>
        /// <value>An instance of <see cref="ReadOnlyCollection&lt;AirfareComponent&gt;"/> representing the fare components.</value>
        public ReadOnlyCollection<AirfareComponent> FareComponents { get; internal set; }

        /// <summary>
        /// Gets the type of pricing used for pricing this fare.
        /// </summary>
        /// <value>The type of the pricing method.</value>
        public PricingMethodType PricingMethodType { get; internal set; }

        /// <summary>
        /// Gets the tour code used for this fare quote.
        /// </summary>
        /// <value>The tour code.</value>
        public string TourCode { get; set; }

        /// <summary>
        /// Gets the comission value. Could be either an amount, or a percentage, 
        /// as specified by the <code>CommissionIsPercent</code> field.
        /// </summary>
        /// <value>The comission value.</value>
        public string CommissionValue { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether the field <see cref="CommissionValue"/> represents a comission amount or a percentage.
        /// </summary>
        /// <value><c>true</c> if the <see cref="CommissionValue"/> represents the comission percentage; 
        /// <c>false</c> if the <see cref="CommissionValue"/> represents an amount.</value>
        public bool CommissionIsPercent { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether a private fare was quoted.
        /// </summary>
        /// <value><c>true</c> if private fare quoted; otherwise, <c>false</c>.</value>
        public bool PrivateFareQuoted { get; internal set; }


        /// <summary>
        /// Gets a value indicating whether a Category 35 (NET) fare was quoted.
        /// </summary>
        /// <value><c>true</c> if Category 35 (NET) fare is quoted; otherwise, <c>false</c>.</value>
        public bool Category35FareQuoted { get; internal set; }


        /// <summary>
        /// Gets the list of segment relation details 
        /// </summary>
        public List<AirFiledFareSegment> SegmentInformationList { get; set; }

        /// <summary>
        /// Gets a value indicating whether a Pfc is Applicable for the fare.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [Pfc applies]; otherwise, <c>false</c>.
        /// </value>
        public bool PfcApplies { get; set; }

        /// <summary>
        /// Get PFC of the airFare
        /// </summary>
        /// <value>The Fenvato.TravelData.TicketPFC</value>
        public Collection<TicketPFC> Pfcs { get; set; }

        /// <summary>
        /// This is an opaque slot set inside the assembly; nothing in this class reads it.
        /// </summary>
        public object ExtraDataContainer { get; internal set; }

        /// <summary>
        /// Creates the segment list on first use. A null argument throws ArgumentException rather
        /// than ArgumentNullException.
        /// </summary>
        public void AddSegmentRelatedInfo(AirFiledFareSegment segmentRelatedInfo)
        {
            if (segmentRelatedInfo == null)
                throw new ArgumentException("SegmentInformationList");
            if (SegmentInformationList == null)
            {
                SegmentInformationList = new List<AirFiledFareSegment>();
            }
            SegmentInformationList.Add(segmentRelatedInfo);
        }
        /// <summary>
        /// Ads the PFC
        /// </summary>
        /// <param name="ticketPfc">The Fenvato.TravelData.TicketPFC</param>
        /// <exception cref="ArgumentException"></exception>
        public void AddPfc(TicketPFC ticketPfc)
        {
            // A null PFC throws before the collection is created, so Pfcs stays null until the
            // first valid add.
            if (ticketPfc == null)
                throw new ArgumentException("ticketPfc");
            if (Pfcs == null)
            {
                Pfcs = new Collection<TicketPFC>();
            }
            Pfcs.Add(ticketPfc);
        }

        /// <summary>
        /// Every call copies the existing taxes into a new read-only wrapper, so a caller holding
        /// an older Taxes reference never sees later additions. Adding n taxes this way costs O(n²)
        /// copies.
        /// </summary>
        public void AddTax(AirTax airTax)
        {
            // A null argument is not rejected and is stored as an entry.
            if (this.Taxes == null)
            {
                List<AirTax> taxes = new List<AirTax> { airTax };

                this.Taxes = new ReadOnlyCollection<AirTax>(taxes);
            }
            else
            {
                Collection<AirTax> taxes = new Collection<AirTax>();
                foreach (AirTax tax in this.Taxes)
                {
                    taxes.Add(tax);
                }
                taxes.Add(airTax);

                this.Taxes = new ReadOnlyCollection<AirTax>(taxes);
            }

        }

        /// <summary>
        /// Uses the same copy-and-rewrap scheme as AddTax, applied to the ZP taxes.
        /// </summary>
        public void AddZptax(AirTax zptax)
        {
            if (this.Zptaxes == null)
            {
                List<AirTax> zptaxes = new List<AirTax> { zptax };

                this.Zptaxes = new ReadOnlyCollection<AirTax>(zptaxes);
            }
            else
            {
                Collection<AirTax> zptaxes = new Collection<AirTax>();
                foreach (AirTax tax in this.Zptaxes)
                {
                    zptaxes.Add(tax);
                }
                zptaxes.Add(zptax);

                this.Zptaxes = new ReadOnlyCollection<AirTax>(zptaxes);
            }

        }

        /// <summary>
        /// Sums every fee entry, duplicates included, and labels the sum with the first fee's
        /// currency. Other fees' currencies are not checked. With no fees it returns zero in
        /// TotalAmountCurrency.
        /// </summary>
        public Amount TotalFeeOrRebate
        {
            get
            {
                decimal total = default(decimal);
                if (FeeInfos.Any())
                {
                    // Reads the first fee's Amount without a null check, so a fee entry with a
                    // null Amount throws here.
                    string currencyCode = FeeInfos[0].Amount.CurrencyCode;
                    foreach (FeeInfo fee in this.FeeInfos)
                    {
                        total += fee.Amount.Value;
                    }
                    return new Amount(currencyCode, total);
                }
                else
                    return new Amount(this.TotalAmountCurrency, total);

            }
        }

        /// <summary>
        /// Like TotalFeeOrRebate, but entries that FeeInfoEqualityComparer treats as equal are
        /// counted once. For example, fees of 15, 15 and 10 give 25 when the two 15s compare equal.
        /// </summary>
        public Amount TotalFeeOrRebateForSinglePTC
        {
            get
            {
                decimal total = default(decimal);
                if (FeeInfos.Any())
                {
                    string currencyCode = FeeInfos[0].Amount.CurrencyCode;
                    // Distinct keeps the first of each equal group in source order.
                    foreach (FeeInfo fee in FeeInfos.Distinct(new FeeInfoEqualityComparer()))
                    {
                        total += fee.Amount.Value;
                    }
                    return new Amount(currencyCode, total);
                }
                else
                    return new Amount(this.TotalAmountCurrency, total);

            }
        }

        /// <summary>
        /// Replaces all existing taxes with the given list rather than appending. The wrapper reads
        /// the caller's list, so later changes the caller makes to that list show through Taxes.
        /// </summary>
        public void AddTax(List<AirTax> airTaxes)
        {
            this.Taxes = new ReadOnlyCollection<AirTax>(airTaxes);
        }

        /// <summary>
        /// The output is the passenger label, then the currency and the total. The total is
        /// formatted with the current culture.
        /// </summary>
        public override string ToString()
        {
            string fare = string.Empty;
            // The specific code is shown only for the PassengerTypeCode type, which is the only
            // case where it is set.
            if (PassengerType == PassengerType.PassengerTypeCode)
            {
                fare = SpecificPassengerTypeCode + " - ";
            }
            else
            {
                fare = PassengerType.ToString() + " - ";
            }
            fare = fare + TotalAmountCurrency + " " + TotalAmount.ToString();
            return fare;
        }

        /// <summary>
        /// Internal and mutable. The fee totals and ApproximateTotal depend on it, and it must not
        /// be set to null.
        /// </summary>
        internal List<FeeInfo> FeeInfos { get; set; }

    }
}
