using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.UniversalApiAir;

namespace Fenvato.TravelData
{
    /// <summary>
    /// This class holds all the information that is known about an airfare quote.
    /// </summary>
    public class AirfareQuote
    {
        /// <summary>
        /// Default constructor of AirfareQuote class.
        /// </summary>
        internal AirfareQuote()
        {
            // Every list starts empty so the read-only wrappers and the totals never hit a null
            // list; a new quote has no fares, and the currency properties return null until one is
            // added.
            this.FareList = new List<Airfare>();
            this.OriginDestinationList = new List<AirOriginDestination>();
            this.AllSegments = new List<AirSegment>();
            this.FeeInfos = new List<Domain.Common.FeeInfo>();
            // A quote counts as successful until pricing code clears this flag. The flag is
            // separate from ErrorMessageList, so having errors does not by itself make the quote
            // unsuccessful.
            this.Successful = true;
            this.ErrorMessageList = new List<string>();
            this.WarningMessageList = new List<string>();
            this.InformationMessageList = new List<string>();
        }

        /// <summary>
        /// An AirPricingSolution from GWS. This object can be used in subsequent calls to some GWS APIs. If it has been cached, this object
        /// holds the caching key.
        /// </summary>
        internal AirPricingSolution AirPricingSolution { get; set; }

        /// <summary>
        /// All segments used in building the OriginDestinations list.  The purpose of this field is 
        /// to know which AirSegment objects have already been added into the AirOriginDestination 
        /// objects so that they are not added more than one time.
        /// </summary>
        internal List<AirSegment> AllSegments { get; set; }

        /// <summary>
        /// This property returns the currency code of the first Fare Amount for the AirfareQuote's FareList (every fare should contain
        /// a currency code). If the is no fare in the list, null string is returned.
        /// </summary>
        public string BaseFareCurrency { get { return this.FareList.Count > 0 ? this.FareList[0].BaseAmountCurrency : null; } }

        /// <summary>
        /// Error Messages
        /// </summary>
        internal List<string> ErrorMessageList { get; set; }

        /// <summary>
        /// This property returns the currency code of the first Equivalent for the AirfareQuote's FareList (every fare should contain
        /// a currency code). If the is no fare in the list, null string is returned.
        /// </summary>
        public string EquivalentFareCurrency { get { return this.FareList.Count > 0 ? this.FareList[0].EquivalentAmountCurrency : null; } }

        /// <summary>
        /// Gets the list of error messages that occurred in pricing as read-only collection.
        /// </summary>
        public ReadOnlyCollection<string> ErrorMessages { get { return this.ErrorMessageList.AsReadOnly(); } }

        /// <summary>
        /// Gets a collection of fares as read-only collection.
        /// </summary>
        public ReadOnlyCollection<Airfare> Fares { get { return this.FareList.AsReadOnly(); } }

        /// <summary>
        /// This list backs Fares, and the totals and the currency properties read it. The currency
        /// and decimal-place properties take their value from the first fare only and assume every
        /// later fare uses the same currency.
        /// </summary>
        internal List<Airfare> FareList { get; set; }

        /// <summary>
        /// Fee or rebate entries are summed by TotalFeeOrRebate. Each entry counts once and is not
        /// scaled by the number of passengers.
        /// </summary>
        internal List<Domain.Common.FeeInfo> FeeInfos { get; set; }

        /// <summary>
        /// Information Messages
        /// </summary>
        internal List<string> InformationMessageList { get; set; }

        /// <summary>
        /// Gets information messages that occurred in pricing as read-only collection.
        /// </summary>
        public ReadOnlyCollection<string> InformationMessages { get { return this.InformationMessageList.AsReadOnly(); } }

        /// <summary>
        /// Gets a collection of AirOriginDestination objects as read-only collection.
        /// </summary>
        public ReadOnlyCollection<AirOriginDestination> OriginDestinations { get { return this.OriginDestinationList.AsReadOnly(); } }

        /// <summary>
        /// This list backs OriginDestinations. AllSegments tracks which segments are already placed
        /// in it, so the same segment is not added twice.
        /// </summary>
        internal List<AirOriginDestination> OriginDestinationList { get; set; }

        /// <summary>
        /// An Estimated price of fare
        /// </summary>
        public double ApproximateTotal { get; set; }

        /// <summary>
        /// The provider code of the factory that priced the fare.
        /// </summary>
        public string FactoryName { get; internal set; }

        /// <summary>
        /// Plating Carrier for the fare.
        /// </summary>
        public string PlatingCarrier { get; internal set; }

        /// <summary>
        /// Set only internally; nothing in this class reads it.
        /// </summary>
        internal bool AreBrandsAvailable { get; set; }

        internal bool IsPromotionalFare { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the price was successful.
        /// </summary>
        public bool Successful { get; internal set; }

        /// <summary>
        /// Gets the total of all fare objects' BaseAmount fields multiplied by the fare's NumberOfPassengers field.
        /// </summary>
        public double TotalBaseFareAmount
        {
            get
            {
                // With fares of base 100.0 for 2 passengers and 50.0 for 1 passenger, the total is
                // 250.0. An empty fare list gives 0.0.
                double value = 0.0d;
                foreach (Airfare a in this.Fares)
                {
                    value += a.BaseAmount * a.NumberOfPassengers;
                }
                return value;
            }
        }

        /// <summary>
        /// Gets the total of all fare objects' EquivalentFareAmount fields multiplied by the fare's NumberOfPassengers field.
        /// </summary>
        public double TotalEquivalentFareAmount
        {
            get
            {
                double value = 0.0d;
                foreach (Airfare a in this.Fares)
                {
                    // If any fare has no equivalent amount, the whole total is reported as 0.0,
                    // not as a partial sum. For example, 2 × 80 plus a fare with no equivalent
                    // amount gives 0.0, not 160.
                    if (a.EquivalentAmount.HasValue)
                    {
                        value += (double)a.EquivalentAmount.Value * a.NumberOfPassengers;
                    }
                    else
                    {
                        // This early return throws away the amounts already added for earlier
                        // fares.
                        return 0.0d;
                    }
                }
                return value;
            }
        }

        /// <summary>
        /// Gets the total of all fare objects' TotalAmount fields multiplied by the fare's NumberOfPassengers field.
        /// </summary>
        public double TotalFareAmount
        {
            get
            {
                // The total amount of each fare is multiplied by its passenger count, in the same
                // way as the base total.
                double value = 0.0d;
                foreach (Airfare a in this.Fares)
                {
                    value += a.TotalAmount * a.NumberOfPassengers;
                }
                return value;
            }
        }

        /// <summary>
        /// This property returns the currency code of the first Total Fare Amount for the AirfareQuote's FareList (every fare should 
        /// contain a currency code). If the is no fare in the list, null string is returned.
        /// </summary>
        public string TotalFareCurrency { get { return this.FareList.Count > 0 ? this.FareList[0].TotalAmountCurrency : null; } }

        /// <summary>
        /// This property returns the decimal place for currency of the first Total Fare Amount for the AirfareQuote's FareList (that 
        /// is the amount of decimal places that should be displayed for this fare). If the is no fare in the list, zero is returned.
        /// </summary>
        public int TotalFareDecimalPlaces { get { return this.FareList.Count > 0 ? this.FareList[0].TotalAmountDecimalPlaces : 0; } }

        /// <summary>
        /// Gets the total of all fare objects' Tax fields multiplied by the fare's NumberOfPassengers field.
        /// </summary>
        public double TotalTaxAmount
        {
            get
            {
                // The tax of each fare is multiplied by its passenger count. An empty list gives
                // 0.0.
                double value = 0.0d;
                foreach (Airfare a in this.Fares)
                {
                    value += a.TaxAmount * a.NumberOfPassengers;
                }
                return value;
            }
        }

        /// <summary>
        /// Warning Messages
        /// </summary>
        internal List<string> WarningMessageList { get; set; }

        /// <summary>
        /// Gets warning messages that occurred in pricing as read-only collection.
        /// </summary>
        public ReadOnlyCollection<string> WarningMessages { get { return this.WarningMessageList.AsReadOnly(); } }

        /// <summary>
        /// This uses decimal arithmetic and the currency of the first fare. Unlike the double
        /// totals, reading it with no fares throws, because Fares[0] is out of range.
        /// </summary>
        public Amount TotalPrice
        {
            get
            {
                decimal bookedTotal = 0;
                // Only the first fare's currency code is used. The amounts of all fares are added
                // as if they shared that currency.
                string currencyCode = Fares[0].TotalPrice.CurrencyCode;
                foreach (var airFare in Fares)
                {
                    bookedTotal += airFare.TotalPrice.Value * airFare.NumberOfPassengers;
                }

                return new Amount(currencyCode, bookedTotal);
            }
        }

        /// <summary>
        /// This works like TotalPrice, but on each fare's BasePrice. It also indexes Fares[0], so
        /// it needs at least one fare.
        /// </summary>
        public Amount TotalBasePrice
        {
            get
            {
                decimal bookedTotal = 0;
                string currencyCode = Fares[0].BasePrice.CurrencyCode;
                foreach (var airFare in Fares)
                {
                    bookedTotal += airFare.BasePrice.Value * airFare.NumberOfPassengers;
                }

                return new Amount(currencyCode, bookedTotal);
            }
        }

        public Amount TotalFeeOrRebate
        {
            get
            {
                decimal bookedTotal = 0;
                // With no fees, the result is a zero amount in TotalFareCurrency, which is null
                // when there are no fares.
                if (FeeInfos.Any())
                {
                    // Fee amounts are added without any currency conversion, under the currency of
                    // the first fee.
                    string currencyCode = FeeInfos[0].Amount.CurrencyCode;
                    foreach (var feeInfo in FeeInfos)
                    {
                        bookedTotal += feeInfo.Amount.Value;
                    }

                    return new Amount(currencyCode, bookedTotal);
                }
                else
                    return new Amount(this.TotalFareCurrency, bookedTotal);
            }
        }
    }
}
