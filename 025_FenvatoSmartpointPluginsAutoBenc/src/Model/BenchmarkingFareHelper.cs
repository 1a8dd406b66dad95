/*
 * Turns fare data of several shapes into display models for benchmarking. OptionModel holds one
 * priced option, built from a live quote, a filed fare or a tariff. FareModel holds one fare line
 * inside that option. Each source constructor first chains to the policy constructor, which sets
 * the description, price point, search criteria and modifiers, and then fills amounts, currency,
 * segments and passengers from its own source. Amounts live in private fields behind read-only
 * properties, while segments, passengers and fares stay settable.
 */
using Fenvato.PolicyProvider.PNRAssist;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Plugins.AutoBenchmarking.Properties;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;

namespace Fenvato.Smartpoint.Plugins.AutoBenchmarking.Model
{
    #region Data Contracts
    public class OptionModel
    {
        private string modifiersUsed;

        /// <summary>
        /// Constructor for ui calls
        /// </summary>
        /// <param name="policy"></param>
        /// <param name="pricePoint"></param>
        public OptionModel(PnrAssistAirPreferencingRuleModel policy, string pricePoint, AirfareSearchCriteria searchObject)
        {
            this.Policy = policy;
            this.PricePoint = pricePoint;
            SearchObject = searchObject;
            // With no policy, the description is the current-filed-fare resource text. Otherwise
            // it is the value of the one metadata entry named Description, and Single throws if
            // there is none or more than one.
            Description = policy == null ? Resources.Autobenchmarking_Transaction_CurrentFiledFare : policy.MetadataCollection.Single(m => m.FieldName.Equals("Description")).FieldValue.ToString();

            if (policy != null)
            {
                this.modifiersUsed = policy.ModifiersUsed;
            }
        }

        /// <summary>
        /// Builds an option from a live quote, and stores ffSegments and filedFare exactly as
        /// given.
        /// </summary>
        public OptionModel(AirfareQuote fareQuote, string pricePoint, AirfareSearchCriteria searchObject, PnrAssistAirPreferencingRuleModel policy, Collection<AirSegment> ffSegments, AirFiledFareQuote filedFare) : this(policy, pricePoint, searchObject)
        {
            if (fareQuote != null)
            {
                this.Fares = new Collection<FareModel>();

                foreach (var fare in fareQuote.Fares)
                {
                    this.Fares.Add(new FareModel(fare));
                }

                this.airFareQuote = fareQuote;
                this.totalAmount = fareQuote.TotalFareAmount;
                // The base amount prefers the equivalent amount when it is positive. For example,
                // equivalent 0 with base 420 gives 420, while equivalent 380 gives 380.
                this.baseAmount = fareQuote.TotalEquivalentFareAmount > 0? fareQuote.TotalEquivalentFareAmount: fareQuote.TotalBaseFareAmount;
                this.taxAmount = fareQuote.TotalTaxAmount;

                // Currency stays null when the quote's currency text is empty.
                if (!string.IsNullOrEmpty(fareQuote.TotalFareCurrency))
                {
                    this.currency = new Currency(fareQuote.TotalFareCurrency);
                }

                // Filed Segments
                this.FiledFareSegments = ffSegments;
                // Segments must be an empty list before the loop, because GetSolution reads it to
                // choose among several solutions.
                Segments = new List<AirSegment>();
                foreach (var originDestination in fareQuote.OriginDestinations)
                {
                    var solution = GetSolution(originDestination);
                    if (solution != null && solution.Segments.Count > 0)
                    {
                        solution.Segments.ToList().ForEach(Segments.Add);
                    }
                }

                // Orders segments on their start time shifted by the hour offset that
                // CommonHelper.Instance.GetOffsetRespectUtc gives for each origin, so that
                // segments leaving from different origins compare on that adjusted time.
                this.Segments = Segments.OrderBy(segment => segment.StartDateTime.AddHours(CommonHelper.Instance.GetOffsetRespectUtc(segment.Origin))).ToList();

                #region passengers

                var fares = fareQuote.Fares;

                this.Passengers = new Collection<Person>(fares.SelectMany(f => f.Passengers).ToList());
                // When the fares carry no passengers, the search criteria's passengers are used
                // instead.
                if (this.Passengers.Count == 0 && searchObject.Passengers.Any())
                {
                    this.Passengers = searchObject.Passengers;
                }

                #endregion

                this.CurrentFiledFare = filedFare;
            }
            else
            {
                // With no quote, every amount is zero and the references are null; Fares and
                // FiledFareSegments are never assigned.
                this.airFareQuote = null;
                this.totalAmount = 0;
                this.baseAmount = 0;
                this.taxAmount = 0;
                this.currency = null;
                this.Passengers = null;
                this.CurrentFiledFare = null;
                this.Segments = null;
            }
        }

        /// <summary>
        /// Takes the first solution when there is only one or when no segment has been collected
        /// yet. Otherwise it takes the first solution that has a segment starting after the first
        /// collected segment, which keeps later legs after earlier ones. It returns null when
        /// nothing matches or the input or its solutions are null.
        /// </summary>
        private AirOriginDestinationSolution GetSolution(AirOriginDestination airOriginDesination)
        {
            if(airOriginDesination != null && airOriginDesination.Solutions != null)
            if (airOriginDesination.Solutions.Count == 1 || !Segments.Any())
            {
                return airOriginDesination.Solutions[0];
            }
            else if(airOriginDesination.Solutions.Count > 1)
            {
                return airOriginDesination.Solutions.FirstOrDefault(x => x.Segments.Any(y => y.StartDateTime > Segments[0].StartDateTime));
            }
            
            return null;
        }

        /// <summary>
        /// Builds the current-filed-fare option. Amounts are summed over the filed fare lines and
        /// the currency comes from the first line, so Fares must hold at least one entry.
        /// </summary>
        public OptionModel(AirFiledFareQuote fareQuote, string pricePoint, AirfareSearchCriteria searchObject, PnrAssistAirPreferencingRuleModel policy) : this(policy, pricePoint, searchObject)
        {
            if (fareQuote != null)
            {
                this.Fares = new Collection<FareModel>();
                
                foreach (var fare in fareQuote.Fares)
                {
                    this.Fares.Add(new FareModel(fare));
                }

                this.totalAmount = fareQuote.Fares.Sum(f => f.TotalAmount);
                // A missing equivalent amount falls back to the base amount line by line. For
                // example, one line with equivalent 100 and one with only base 80 sum to 180.
                this.baseAmount = fareQuote.Fares.Sum(f => f.EquivalentAmount ?? f.BaseAmount);
                this.taxAmount = fareQuote.Fares.Sum(s => s.TaxAmount);
                this.currency = new Currency(fareQuote.Fares.First().TotalAmountCurrency);
                this.Segments = new List<AirSegment>(fareQuote.Segments.OfType<AirSegment>().ToList());

                if (fareQuote.Fares != null)
                {
                    var fares = fareQuote.Fares;
                    this.Passengers = new Collection<Person>(fares.SelectMany(f => f.Passengers).ToList());
                }

                // Only the total is multiplied by the passenger count. For example, two lines
                // summing to 300 with 3 passengers give a total of 900, while base and tax stay as
                // per-line sums.
                if (this.Passengers.Count > 1)
                {
                    this.totalAmount *= this.Passengers.Count;
                }
            }
            // Assigned outside the null check, so a null filed fare leaves CurrentFiledFare null,
            // the amounts at zero and the collections unset.
            this.CurrentFiledFare = fareQuote;
        }
        /// <summary>
        /// Builds an option from a tariff. It reuses the filed fare's routing and flight numbers
        /// but takes the carrier and booking class from the tariff, so filedFare must not be null.
        /// </summary>
        public OptionModel(AirTariff fareQuote, string pricePoint, AirfareSearchCriteria searchObject, PnrAssistAirPreferencingRuleModel policy, AirFiledFareQuote filedFare, AirfareResponse response) : this(policy, pricePoint, searchObject)
        {
            if (fareQuote != null)
            {
                this.CurrentFiledFare = filedFare;

                List<AirSegment> segments = new List<AirSegment>(CurrentFiledFare.Segments.OfType<AirSegment>().ToList().Select(s => new AirSegment(fareQuote.Carrier, s.FlightNumber, s.Origin, s.Destination, fareQuote.BookingClass, s.StartDateTime, s.EndDateTime)));

                this.Segments = new List<AirSegment>(segments);
                this.Passengers = searchObject.Passengers;

                // The currency comes from the single header line that matches the pattern "XXX
                // BASIS". SingleOrDefault throws if more than one line matches, and leaves the
                // currency null if none does or the answer has no header lines.
                var line = response.HeaderInfoMessages?.SingleOrDefault(l => currencyLineRegex.IsMatch(l));
                if (line != null)
                {
                    currency = new Currency(currencyLineRegex.Match(line).Groups["CURR"].Value);
                }

                // The total is the tariff amount times the passenger count, for example 150 × 2 =
                // 300. It stays 0 when there are no passengers, and the tax amount is never set
                // here.
                this.totalAmount = 0;
                this.baseAmount = fareQuote.FareAmount;
                if (this.Passengers != null)
                {
                    this.totalAmount = fareQuote.FareAmount * this.Passengers.Count;
                }

                Fares = new Collection<FareModel>();
                // The single fare line receives the passengers and the currency parsed above,
                // which may be null.
                Fares.Add(new FareModel(fareQuote, Passengers, currency));

                // The header text is the resource format filled with the tariff carrier's code.
                aditionalInfoInTotalFaresHeader = string.Format(Resources.HeadersAditionalInformation, fareQuote.Carrier.Code);

            }
            else
            {
                airFareQuote = null;
                totalAmount = 0;
                baseAmount = 0;
                taxAmount = 0;
                currency = null;
                this.Passengers = null;
                this.CurrentFiledFare = null;
                this.Segments = null;
            }
        }

        /// <summary>
        /// Matches a line that has three capital letters captured as CURR, then optional
        /// whitespace, then BASIS. As an instance field initializer it is ready before any
        /// constructor body uses it.
        /// </summary>
        private Regex currencyLineRegex = new Regex(@"\s*(?<CURR>[A-Z]{3})\s*BASIS", RegexOptions.Compiled | RegexOptions.CultureInvariant);

        private string aditionalInfoInTotalFaresHeader;
        public string AditionalInfoInTotalFaresHeader { get { return aditionalInfoInTotalFaresHeader; } }

        private AirfareQuote airFareQuote;

        public Collection<AirSegment> FiledFareSegments { get; set; }

        private Currency currency;

        private double totalAmount, baseAmount, taxAmount;

        public AirfareQuote AirFareQuote { get { return this.airFareQuote; } }
        public Currency Currency { get { return this.currency; } }
        public double TotalAmount { get { return this.totalAmount; } }
        public double BaseAmount { get { return this.baseAmount; } }
        public double TaxAmount { get { return this.taxAmount; } }

        public string ModifiersUsed { get { return modifiersUsed; } }
        public string Description { get; set; }
        public string PricePoint { get; set; }
		public PnrAssistAirPreferencingRuleModel Policy { get; set; }
        public Collection<FareModel> Fares { get; set; }
        public Collection<ReasonCodeModel> ReasonCodes { get; set; }
        public List<AirSegment> Segments { get; set; }
        public Collection<Person> Passengers { get; set; }
        public AirfareSearchCriteria SearchObject { get; set; }
        public AirFiledFareQuote CurrentFiledFare { get; set; }
    }

    /// <summary>
    /// One fare line per passenger type. Only fares built from a live Airfare keep a reference to
    /// it, so Amount changes flow back to that Airfare alone.
    /// </summary>
    public class FareModel
    {
        private double amount;
        private string currency;
        private int paxNumber;
        private PassengerType passengerType;
        private string paxType;
        private string aditionalInfoInFaresHeaders;

        /// <summary>
        /// True only when built from an AirFiledFare.
        /// </summary>
        public bool IsFiledFare;

        public FareModel(Airfare fare)
        {
            IsFiledFare = false;
            this.amount = fare.TotalAmount;
            this.currency = fare.TotalAmountCurrency;
            this.paxType = GetPaxType(fare.PassengerType, fare.SpecificPassengerTypeCode);
            this.passengerType = fare.PassengerType;
            this.paxNumber = fare.NumberOfPassengers;

            this.Fare = fare;
        }

        public FareModel(AirFiledFare fare)
        {
            IsFiledFare = true;
            this.amount = fare.TotalAmount;
            this.currency = fare.TotalAmountCurrency;
            this.paxType = GetPaxType(fare.PassengerType, fare.SpecificPassengerTypeCode);
            this.passengerType = fare.PassengerType;
            // Filed fares count their passenger list, whereas live fares use the count reported by
            // NumberOfPassengers.
            this.paxNumber = fare.Passengers.Count;
        }

        public FareModel(AirTariff fareQuote, Collection<Person> passengers, Currency currency)
        {
            IsFiledFare = false;
            this.amount = fareQuote.FareAmount;

            if (passengers != null)
            {
                this.paxNumber = passengers.Count;
                // Passenger type comes from the first passenger, so a non-null collection must
                // hold at least one. With null passengers, the count, type and code keep their
                // defaults.
                this.passengerType = passengers.First().PassengerType;
                this.paxType = GetPaxType(passengerType, fareQuote.SpecificPassengerTypeCode);
            }

            this.aditionalInfoInFaresHeaders = string.Format(Resources.HeadersAditionalInformation, fareQuote.Carrier.Code);

            if (currency != null)
            {
                this.currency = currency.Code;
            }
        }

        public Airfare Fare { get; set; }

        /// <summary>
        /// The setter also writes the new total into the wrapped Airfare when there is one.
        /// </summary>
        public double Amount
        {
            get
            {
                return this.amount;
            }
            set
            {
                this.amount = value;
                if (this.Fare != null)
                {
                    this.Fare.TotalAmount = amount;
                }
            }
        }

        public string Currency
        {
            get { return this.currency; }
        }

        public string PaxType
        {
            get { return this.paxType; }
        }

        public int PaxNumber
        {
            get { return this.paxNumber; }
        }

        public string AditionalInfoInFaresHeaders { get { return this.aditionalInfoInFaresHeaders; } }

        /// <summary>
        /// Adult, Child and Infant map to fixed three-letter codes. Other, and any value not
        /// listed, fall back to the specific code passed in, which may be null.
        /// </summary>
        private string GetPaxType(PassengerType passengerType, string specificPassengerTypeCode)
        {
            switch (passengerType)
            {
                case PassengerType.Adult:
                    return "ADT";
                case PassengerType.Child:
                    return "CHD";
                case PassengerType.Infant:
                    return "INF";
                case PassengerType.Other:
                    return specificPassengerTypeCode;
                default:
                    return specificPassengerTypeCode;
            }
        }
    }
    #endregion
}
