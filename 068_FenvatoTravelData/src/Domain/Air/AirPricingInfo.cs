using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Book;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

/* 
 * Model representing a Pricing Solution
 */
namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Represents a pricing solution for an air pricing.
    /// </summary>
    public class AirPricingInfo
    {
        /// <summary>
        /// Each collection is held twice: a mutable list that only this class writes to, and a
        /// ReadOnlyCollection handed out to callers. A ReadOnlyCollection is a view over the list
        /// it wraps, so items added later show up in a collection a caller already holds. The pair
        /// must stay wired to the same list, so neither field should be reassigned on its own.
        /// </summary>
        private ReadOnlyCollection<Adjustment> _readOnlyAdjustments;
        private List<Adjustment> _underlyingAdjustments;
        private ReadOnlyCollection<AirSegmentPricingModifier> _readOnlyAirSegmentPricingModifiers;
        private List<AirSegmentPricingModifier> _underlyingAirSegmentPricingModifiers;
        private ReadOnlyCollection<BaggageAllowance> _readOnlyBaggageAllowances;
        private List<BaggageAllowance> _underlyingBaggageAllowances;
        private ReadOnlyCollection<BookingInfo> _readOnlyBookingInfos;
        private List<BookingInfo> _underlyingBookingInfos;
        private ReadOnlyCollection<BookingTravelerReference> _readOnlyBookingTravelerReferences;
        private List<BookingTravelerReference> _underlyingBookingTravelerReferences;
        private ReadOnlyCollection<FareInfo> _readOnlyFareInfos;
        private List<FareInfo> _underlyingFareInfos;
        private ReadOnlyCollection<string> _readOnlyFareInfoReferences;
        private List<string> _underlyingFareInfoReferences;
        private ReadOnlyCollection<FeeInfo> _readOnlyFeeInfos;
        private List<FeeInfo> _underlyingFeeInfos;
        private ReadOnlyCollection<FlightOption> _readOnlyFlightOptions;
        private List<FlightOption> _underlyingFlightOptions;
        private ReadOnlyCollection<Person> _readOnlyPassengers;
        private List<Person> _underlyingPassengers;
        private ReadOnlyCollection<string> _readOnlyPaymentReferences;
        private List<string> _underlyingPaymentReferences;
        private ReadOnlyCollection<TaxInfo> _readOnlyTaxInfos;
        private List<TaxInfo> _underlyingTaxInfos;
        private ReadOnlyCollection<string> _readOnlyTicketingModifierReferences;
        private List<string> _underlyingTicketingModifierReferences;
        private ReadOnlyCollection<Yield> _readOnlyYields;
        private List<Yield> _underlyingYields;

        /// <summary>
        /// Initializes a new instance of the <see cref="AirPricingInfo"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="pricingMethod">The pricing method.</param>
        public AirPricingInfo(string key, PricingMethodType pricingMethod)
        {
            // The key goes through the shared key validator before it is stored, so an instance
            // never holds a key the validator refused. Key has a private setter and cannot change
            // after construction.
            this.Key = KeyGenerationHelper.ValidateKey(key);
            // PricingMethod also has a private setter and is fixed for the life of the instance.
            // Every other scalar property is set internally after construction.
            this.PricingMethod = pricingMethod;
        }

        /// <summary>
        /// The private Underlying properties are the only path the Add methods use to write. Each
        /// getter runs the same initializer as its public read-only twin, so whichever is touched
        /// first creates both the list and its read-only wrapper, and neither is ever seen null
        /// from inside the class.
        /// </summary>
        private List<Adjustment> UnderlyingAdjustments
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingAdjustments, ref this._readOnlyAdjustments);
                return this._underlyingAdjustments;
            }
        }

        private List<AirSegmentPricingModifier> UnderlyingAirSegmentPricingModifiers
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingAirSegmentPricingModifiers, ref this._readOnlyAirSegmentPricingModifiers);
                return this._underlyingAirSegmentPricingModifiers;
            }
        }

        private List<BaggageAllowance> UnderlyingBaggageAllowances
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingBaggageAllowances, ref this._readOnlyBaggageAllowances);
                return this._underlyingBaggageAllowances;
            }
        }

        private List<BookingInfo> UnderlyingBookingInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingBookingInfos, ref this._readOnlyBookingInfos);
                return this._underlyingBookingInfos;
            }
        }

        private List<BookingTravelerReference> UnderlyingBookingTravelerReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingBookingTravelerReferences, ref this._readOnlyBookingTravelerReferences);
                return this._underlyingBookingTravelerReferences;
            }
        }

        private List<FareInfo> UnderlyingFareInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingFareInfos, ref this._readOnlyFareInfos);
                return this._underlyingFareInfos;
            }
        }

        private List<string> UnderlyingFareInfoReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingFareInfoReferences, ref this._readOnlyFareInfoReferences);
                return this._underlyingFareInfoReferences;
            }
        }

        private List<FeeInfo> UnderlyingFeeInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingFeeInfos, ref this._readOnlyFeeInfos);
                return this._underlyingFeeInfos;
            }
        }

        private List<FlightOption> UnderlyingFlightOptions
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingFlightOptions, ref this._readOnlyFlightOptions);
                return this._underlyingFlightOptions;
            }
        }

        private List<Person> UnderlyingPassengers
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingPassengers, ref this._readOnlyPassengers);
                return this._underlyingPassengers;
            }
        }

        private List<string> UnderlyingPaymentReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingPaymentReferences, ref this._readOnlyPaymentReferences);
                return this._underlyingPaymentReferences;
            }
        }

        private List<TaxInfo> UnderlyingTaxInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingTaxInfos, ref this._readOnlyTaxInfos);
                return this._underlyingTaxInfos;
            }
        }

        private List<string> UnderlyingTicketingModifierReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingTicketingModifierReferences, ref this._readOnlyTicketingModifierReferences);
                return this._underlyingTicketingModifierReferences;
            }
        }

        private List<Yield> UnderlyingYields
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingYields, ref this._readOnlyYields);
                return this._underlyingYields;
            }
        }

        /// <summary>
        /// Gets a read-only collection of <see cref="Adjustment"/> for the <see cref="AirPricingInfo"/>. The collection contains all adjustments. No adjustments exist if collection is empty.
        /// </summary>
        /// <value>The adjustments.</value>
        public ReadOnlyCollection<Adjustment> Adjustments
        {
            // The public getter runs the initializer before returning, so callers get an empty
            // collection rather than null when nothing was ever added. Both fields of a pair are
            // created together on first access from either side.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingAdjustments, ref this._readOnlyAdjustments);
                return this._readOnlyAdjustments;
            }
        }

        /// <summary>
        /// Gets an optional Air Segment Pricing Modifiers is a worksheet of overall pricing-related adjustments if the pricing solution has them available.
        /// </summary>
        /// <value>The pricing modifiers.</value>
        public ReadOnlyCollection<AirSegmentPricingModifier> AirSegmentPricingModifiers
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingAirSegmentPricingModifiers, ref this._readOnlyAirSegmentPricingModifiers);
                return this._readOnlyAirSegmentPricingModifiers;
            }
        }

        /// <summary>
        /// Gets a list of <see cref="BaggageAllowance"/> embedded in <see cref="AirPricingInfo"/>. The collection contains all baggage allowances. No baggage allowances exist if list is empty.
        /// </summary>
        /// <value>A list of baggage allowances.</value>
        public ReadOnlyCollection<BaggageAllowance> BaggageAllowances
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingBaggageAllowances, ref this._readOnlyBaggageAllowances);
                return this._readOnlyBaggageAllowances;
            }
        }

        /// <summary>
        /// Gets the booking info.
        /// </summary>
        /// <value>The Booking information.</value>
        public ReadOnlyCollection<BookingInfo> BookingInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingBookingInfos, ref this._readOnlyBookingInfos);
                return this._readOnlyBookingInfos;
            }
        }

        /// <summary>
        /// Gets the booking traveler references.
        /// </summary>
        /// <value>The booking traveler references.</value>
        public ReadOnlyCollection<BookingTravelerReference> BookingTravelerReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingBookingTravelerReferences, ref this._readOnlyBookingTravelerReferences);
                return this._readOnlyBookingTravelerReferences;
            }
        }

        /// <summary>
        /// Gets an air pricing modifier that would have been applied as part of pricing process or of ticketing process. Filled when applicable. The attribute can hold:
        ///     # a constructed fare basis for the air pricing sub-solution determined by the air pricer. (Populated when returned from Air Price)
        ///     # a baggage code for the air pricing sub-solution determined by the air pricer. (Populated when returned from Air Price)
        /// </summary>
        /// <value>An air pricing modifier for determine the constructed fare basis and the baggage code for the air pricing sub-solution.</value>
        public AirPricingModifier AirPricingModifier { get; internal set; }

        /// <summary>
        /// Gets the amount type.
        /// </summary>
        /// <value>The amount type.</value>
        public string AmountType { get; internal set; }

        /// <summary>
        /// Gets the fare info references.
        /// </summary>
        /// <value>The fare information references.</value>
        public ReadOnlyCollection<string> FareInfoReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingFareInfoReferences, ref this._readOnlyFareInfoReferences);
                return this._readOnlyFareInfoReferences;
            }
        }

        /// <summary>
        /// Gets the fare infos.
        /// </summary>
        /// <value>The fare informations.</value>
        public ReadOnlyCollection<FareInfo> FareInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingFareInfos, ref this._readOnlyFareInfos);
                return this._readOnlyFareInfos;
            }
        }

        /// <summary>
        /// Gets the fare calculation.
        /// </summary>
        /// <value>The fare calculation.</value>
        public string FareCalculation { get; internal set; }

        /// <summary>
        /// Gets the fare status.
        /// </summary>
        /// <value>The status of the fare.</value>
        public FareStatus? FareStatus { get; internal set; }

        /// <summary>
        /// Gets the fee infos.
        /// </summary>
        /// <value>The fee information.</value>
        public ReadOnlyCollection<FeeInfo> FeeInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingFeeInfos, ref this._readOnlyFeeInfos);
                return this._readOnlyFeeInfos;
            }
        }

        /// <summary>
        /// Gets the flight options.
        /// </summary>
        /// <value>The flight options.</value>
        public ReadOnlyCollection<FlightOption> FlightOptions
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingFlightOptions, ref this._readOnlyFlightOptions);
                return this._readOnlyFlightOptions;
            }
        }

        /// <summary>
        /// Gets the forfeit amount.
        /// </summary>
        /// <value>The forfeit amount.</value>
        public Amount ForfietAmount { get; internal set; }

        /// <summary>
        /// Gets whether VAT was included in the fare.
        /// </summary>
        /// <value>A boolean value to indicate whether VAT was included in the fare.</value>
        public bool? IncludesValuedAddedTax { get; internal set; }

        /// <summary>
        /// Gets the type of the electronic ticket on value or off value.
        /// </summary>
        /// <value>Indicate whether the ticket issued electronically on Value or Off Value.</value>
        public ElectronicTicketType ElectronicTicketType { get; internal set; }

        /// <summary>
        /// Gets exchange amount.
        /// </summary>
        /// <value>The exchange.</value>
        public Amount ExchangeAmount { get; internal set; }

        /// <summary>
        /// Gets whether ticket is exchangeable.
        /// </summary>
        /// <value>A boolean value to indicate whether ticket is exchangeable.</value>
        public bool? IsExchangeable { get; internal set; }

        /// <summary>
        /// Gets whether ticket is refundable.
        /// </summary>
        /// <value>A boolean value to indicate whether ticket is refundable.</value>
        public bool? IsRefundable { get; internal set; }

        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <value>The key.</value>
        /// <exception cref="System.ArgumentException">key is null or empty.</exception>
        public string Key { get; private set; }

        /// <summary>
        /// Gets the latest ticketing time.
        /// </summary>
        /// <value>The latest ticketing time.</value>
        public DateTime? LatestTicketingTime { get; internal set; }

        /// <summary>
        /// Gets an list of <see cref="Person"/> for the reservation. For each pricing request, all passenger must be specified by an air pricing info and that air pricing info must appears in the same order as passengers appear in the reservation.
        /// </summary>
        /// <value>The passengers.</value>
        public ReadOnlyCollection<Person> Passengers
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingPassengers, ref this._readOnlyPassengers);
                return this._readOnlyPassengers;
            }
        }

        /// <summary>
        /// Gets a list of payment references to the <see cref="Fenvato.TravelData.Domain.Book.Payment"/> for the Air Pricing solution..
        /// </summary>
        /// <value>A list of sets of payment (financial transaction) record references.</value>
        public ReadOnlyCollection<string> PaymentReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingPaymentReferences, ref this._readOnlyPaymentReferences);
                return this._readOnlyPaymentReferences;
            }
        }

        /// <summary>
        /// Gets the name of the plating carrier, if any.
        /// </summary>
        /// <value>The name of a carrier operating within the same inter-system reservation as the principal carrier, if applicable.</value>
        public string PlatingCarrier { get; internal set; }

        /// <summary>
        /// Gets the pricing method.
        /// </summary>
        /// <value>A string value representing the method by which a fare has been calculated. Mandator. The only valid value is 'Guaranteed'.</value>
        public PricingMethodType PricingMethod { get; private set; }

        /// <summary>
        /// Gets the price info.
        /// </summary>
        /// <value>The price info.</value>
        public PriceInfo PriceInfo { get; internal set; }

        /// <summary>
        /// Gets the pricing type.
        /// </summary>
        /// <value>The pricing type.</value>
        public string PricingType { get; internal set; }

        /// <summary>
        /// Gets the provider code.
        /// </summary>
        /// <value>The provider code.</value>
        public string ProviderCode { get; internal set; }

        /// <summary>
        /// Gets the supplier code.
        /// </summary>
        /// <value>The supplier code.</value>
        public string SupplierCode { get; internal set; }

        /// <summary>
        /// Gets the taxes calculation information.
        /// </summary>
        /// <value>The tax information.</value>
        public ReadOnlyCollection<TaxInfo> TaxInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingTaxInfos, ref this._readOnlyTaxInfos);
                return this._readOnlyTaxInfos;
            }
        }

        /// <summary>
        /// Gets the ticketing modifier references.
        /// </summary>
        /// <value>The ticketing modifier references.</value>
        public ReadOnlyCollection<string> TicketingModifierReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingTicketingModifierReferences, ref this._readOnlyTicketingModifierReferences);
                return this._readOnlyTicketingModifierReferences;
            }
        }

        /// <summary>
        /// Gets the check sum.
        /// </summary>
        /// <value>The check sum.</value>
        public string CheckSum { get; internal set; }

        /// <summary>
        /// Gets the command key.
        /// </summary>
        /// <value>The command key.</value>
        public string CommandKey { get; internal set; }

        /// <summary>
        /// Gets the air pricing info group.
        /// </summary>
        /// <value>The air pricing info group.</value>
        public int? AirPricingInfoGroup { get; internal set; }

        /// <summary>
        /// Gets the total net price.
        /// </summary>
        /// <value>The total net price.</value>
        public Amount TotalNetPrice { get; internal set; }
        /// <summary>
        /// Gets the yields.
        /// </summary>
        /// <value>The yields.</value>
        public ReadOnlyCollection<Yield> Yields
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingYields, ref this._readOnlyYields);
                return this._readOnlyYields;
            }
        }

        /// <summary>
        ///  Gets the waiver code for the booking.
        /// </summary>
        /// <value>The waiver code.</value>
        public WaiverInfo WaiverCode { get; internal set; }

        /// <summary>
        /// Adds the adjustment.
        /// </summary>
        /// <param name="adjustment">The adjustment.</param>
        /// <returns>A <see cref="string"/> representing whether the adjustment was added to the collection. Added if empty.</returns>
        /// <exception cref="System.ArgumentNullException">adjustment is null.</exception>
        public string AddAdjustment(Adjustment adjustment)
        {
            // The null check comes before validation, so a null argument throws
            // ArgumentNullException and is never counted against the cap.
            Verify.ArgumentIsNotNull("adjustment", adjustment);

            // The count of items about to be added (here 1) and the cap of 400 go to the
            // validator. An empty or null result means the item may be added. Anything else is a
            // message returned to the caller, and nothing is stored. Failure is reported through
            // this string, not by an exception, so callers must check it.
            var validationResults = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingAdjustments, string.Empty, "Adjustment", 1, 400);
            if (string.IsNullOrEmpty(validationResults))
            {
                this.UnderlyingAdjustments.Add(adjustment);
            }

            return validationResults;
        }

        /// <summary>
        /// Adds a collection of the specified <see cref="Adjustment"/>.
        /// </summary>
        /// <param name="adjustments">The collection of adjustments.</param>
        /// <returns>A <see cref="string"/> representing whether the adjustments were added to the collection. Added if empty.</returns>
        /// <exception cref="System.ArgumentNullException">adjustments is null.</exception>
        public string AddAdjustment(ICollection<Adjustment> adjustments)
        {
            Verify.ArgumentIsNotNull("adjustments", adjustments);

            // The whole batch is measured in one call, so a batch is all or nothing. For example,
            // with 399 stored adjustments a batch of 2 is rejected as a whole rather than adding
            // 1. An empty collection passes a count of 0 and AddRange adds nothing. Items inside
            // the batch are not checked for null or duplicates here.
            var validationResults = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingAdjustments, string.Empty, "Adjustment", adjustments.Count, 400);
            if (string.IsNullOrEmpty(validationResults))
            {
                // AddRange copies the items as they are when this runs. Later changes to the
                // caller's collection do not affect this list, though the elements are shared
                // references.
                this.UnderlyingAdjustments.AddRange(adjustments);
            }

            return validationResults;
        }

        /// <summary>
        /// Adds an air segment pricing modifiers that was part of the pricing process. It must be an external air segment pricing modifier.
        /// </summary>
        /// <param name="airSegmentPricingModifier">An air segment pricing modifier that was part of the pricing process.</param>
        /// <returns>A <see cref="string"/> representing whether the air segment pricing modifier was added to the collection. Added if empty.</returns>
        public string AddAirSegmentPricingModifier(AirSegmentPricingModifier airSegmentPricingModifier)
        {
            Verify.ArgumentIsNotNull("airSegmentPricingModifier", airSegmentPricingModifier);

            // The cap of 400 applies to each collection separately, not to the total across all
            // collections.
            var validationResults = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingAirSegmentPricingModifiers, string.Empty, "AirSegmentPricingModifier", 1, 400);
            if (string.IsNullOrEmpty(validationResults) && airSegmentPricingModifier != null)
            {
                this.UnderlyingAirSegmentPricingModifiers.Add(airSegmentPricingModifier);
            }

            return validationResults;
        }

        /// <summary>
        /// Adds a collection of air segment pricing modifiers the were part of the pricing process. It must be external air segment pricing modifiers.
        /// </summary>
        /// <param name="airSegmentPricingModifiers">The collection of air segment pricing modifiers.</param>
        /// <returns>A <see cref="string"/> representing whether the air segment pricing modifiers were added to the collection. Added if empty.</returns>
        /// <exception cref="System.ArgumentNullException">airSegmentPricingModifier is null.</exception>
        public string AddAirSegmentPricingModifier(ICollection<AirSegmentPricingModifier> airSegmentPricingModifiers)
        {
            Verify.ArgumentIsNotNull("airSegmentPricingModifiers", airSegmentPricingModifiers);

            // The count is taken from the argument before anything is added, so a rejected batch
            // leaves the existing modifiers unchanged.
            var validationResults = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingAirSegmentPricingModifiers, string.Empty, "AirSegmentPricingModifier", airSegmentPricingModifiers.Count, 400);
            if (string.IsNullOrEmpty(validationResults) && airSegmentPricingModifiers != null)
            {
                this.UnderlyingAirSegmentPricingModifiers.AddRange(airSegmentPricingModifiers);
            }

            return validationResults;
        }

        /// <summary>
        /// Adds the baggage allowance.
        /// </summary>
        /// <param name="baggageAllowance">The <see cref="BaggageAllowance"/> for the <see cref="AirPricingInfo"/></param>
        /// <returns>A <see cref="string"/> representing whether the baggage allowance was added to the collection. Added if empty.</returns>
        /// <exception cref="System.ArgumentNullException">baggageAllowance is null.</exception>
        public string AddBaggageAllowance(BaggageAllowance baggageAllowance)
        {
            Verify.ArgumentIsNotNull("baggageAllowance", baggageAllowance);

            // With 400 allowances already stored, even one more is refused and the returned
            // message is the only sign of it.
            var validationResults = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingBaggageAllowances, string.Empty, "BaggageAllowance", 1, 400);
            if (string.IsNullOrEmpty(validationResults))
            {
                this.UnderlyingBaggageAllowances.Add(baggageAllowance);
            }

            return validationResults;
        }

        /// <summary>
        /// Adds a collection of the specified <see cref="BaggageAllowance"/>.
        /// </summary>
        /// <param name="baggageAllowances">The <see cref="BaggageAllowance"/> collection for the <see cref="AirPricingInfo"/></param>
        /// <returns>A <see cref="string"/> representing whether the baggage allowances were added to the collection. Added if empty.</returns>
        /// <exception cref="System.ArgumentNullException">baggageAllowances is null.</exception>
        public string AddBaggageAllowance(ICollection<BaggageAllowance> baggageAllowances)
        {
            Verify.ArgumentIsNotNull("baggageAllowances", baggageAllowances);

            // All-or-nothing: a batch that would push the count past 400 adds none of its items.
            var validationResults = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingBaggageAllowances, string.Empty, "BaggageAllowance", baggageAllowances.Count, 400);
            if (string.IsNullOrEmpty(validationResults))
            {
                this.UnderlyingBaggageAllowances.AddRange(baggageAllowances);
            }

            return validationResults;
        }

        /// <summary>
        /// Adds the booking info.
        /// </summary>
        /// <param name="bookingInfo">The <see cref="BookingInfo"/> for the <see cref="AirPricingInfo"/></param>
        /// <returns>A <see cref="string"/> representing whether the booking information was added to the collection. Added if empty.</returns>
        /// <exception cref="System.ArgumentNullException">bookingInfo is null.</exception>
        public string AddBookingInfo(BookingInfo bookingInfo)
        {
            Verify.ArgumentIsNotNull("bookingInfo", bookingInfo);

            // The cap check runs against the current list size each call, so repeated single adds
            // stop once 400 are stored.
            var validationResults = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingBookingInfos, string.Empty, "BookingInfo", 1, 400);
            if (string.IsNullOrEmpty(validationResults))
            {
                this.UnderlyingBookingInfos.Add(bookingInfo);
            }

            return validationResults;
        }

        /// <summary>
        /// Adds a collection of the specified <see cref="BookingInfo"/>.
        /// </summary>
        /// <param name="bookingInfos">The booking information collection for the <see cref="AirPricingInfo"/></param>
        /// <returns>A <see cref="string"/> representing whether the booking information were added to the collection. Added if empty.</returns>
        /// <exception cref="System.ArgumentNullException">bookingInfos is null.</exception>
        public string AddBookingInfo(ICollection<BookingInfo> bookingInfos)
        {
            Verify.ArgumentIsNotNull("bookingInfos", bookingInfos);

            // A rejected batch leaves the stored booking infos exactly as they were.
            var validationResults = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingBookingInfos, string.Empty, "BookingInfo", bookingInfos.Count, 400);
            if (string.IsNullOrEmpty(validationResults))
            {
                this.UnderlyingBookingInfos.AddRange(bookingInfos);
            }

            return validationResults;
        }

        /// <summary>
        /// Adds the booking traveler references.
        /// </summary>
        /// <param name="bookingTravelerReference">The booking traveler reference.</param>
        /// <returns>A <see cref="string"/> representing whether the booking traveler references were added to the collection. Added if empty.</returns>
        /// <exception cref="System.ArgumentNullException">bookingTravelerReference is null.</exception>
        public string AddBookingTravelerReference(BookingTravelerReference bookingTravelerReference)
        {
            Verify.ArgumentIsNotNull("bookingTravelerReference", bookingTravelerReference);

            // Duplicate traveler references are not detected, and each counts toward the cap of
            // 400.
            var validationResults = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingBookingTravelerReferences, string.Empty, "BookingTravelerReference", 1, 400);
            if (string.IsNullOrEmpty(validationResults))
            {
                this.UnderlyingBookingTravelerReferences.Add(bookingTravelerReference);
            }

            return validationResults;
        }

        /// <summary>
        /// Adds the booking traveler references.
        /// </summary>
        /// <param name="bookingTravelerReferences">The booking traveler references.</param>
        /// <returns>A <see cref="string"/> representing whether the booking traveler references were added to the collection. Added if empty.</returns>
        /// <exception cref="System.ArgumentNullException">bookingTravelerReferences is null.</exception>
        public string AddBookingTravelerReference(ICollection<BookingTravelerReference> bookingTravelerReferences)
        {
            Verify.ArgumentIsNotNull("bookingTravelerReferences", bookingTravelerReferences);

            // The whole batch is validated against the cap before any item is appended.
            var validationResults = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingBookingTravelerReferences, string.Empty, "BookingTravelerReference", bookingTravelerReferences.Count, 400);
            if (string.IsNullOrEmpty(validationResults))
            {
                this.UnderlyingBookingTravelerReferences.AddRange(bookingTravelerReferences);
            }

            return validationResults;
        }

        /// <summary>
        /// Adds the fare information.
        /// </summary>
        /// <param name="fareInfo">The fare information.</param>
        /// <returns>A <see cref="string"/> representing whether the fare information was added to the collection. Added if empty.</returns>
        /// <exception cref="System.ArgumentNullException">fareInfo is null.</exception>
        public string AddFareInfo(FareInfo fareInfo)
        {
            Verify.ArgumentIsNotNull("fareInfo", fareInfo);

            // Fare infos are only appended, never replaced, so the same fare info added twice is
            // stored twice.
            var validationResults = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingFareInfos, string.Empty, "FareInfo", 1, 400);
            if (string.IsNullOrEmpty(validationResults))
            {
                this.UnderlyingFareInfos.Add(fareInfo);
            }

            return validationResults;
        }

        /// <summary>
        /// Adds the specified <see cref="FareInfo"/>.
        /// </summary>
        /// <param name="fareInfos">The fare informations.</param>
        /// <returns>A <see cref="string"/> representing whether the fare information was added to the collection. Added if empty.</returns>
        /// <exception cref="System.ArgumentNullException">fareInfos is null.</exception>
        public string AddFareInfo(ICollection<FareInfo> fareInfos)
        {
            Verify.ArgumentIsNotNull("fareInfos", fareInfos);

            // A rejected batch leaves the stored fare infos exactly as they were.
            var validationResults = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingFareInfos, string.Empty, "FareInfo", fareInfos.Count, 400);
            if (string.IsNullOrEmpty(validationResults))
            {
                this.UnderlyingFareInfos.AddRange(fareInfos);
            }

            return validationResults;
        }

        /// <summary>
        /// Adds the fare informaiton reference.
        /// </summary>
        /// <param name="fareInfoReference">The fare informaiton reference.</param>
        /// <returns><see cref="string"/> representing whether the fare informaiton reference was added to the collection. Added if empty.</returns>
        /// <exception cref="System.ArgumentNullException">fareInfoReference is null.</exception>
        public string AddFareInfoReference(string fareInfoReference)
        {
            // Unlike the payment and ticketing modifier references, this overload uses the
            // NotNullOrEmpty check, so an empty fare info reference is rejected as well as a null
            // one.
            Verify.ArgumentIsNotNullOrEmpty("fareInfoReference", fareInfoReference);

            // The string reference lists pass the property name and "string" as the type name,
            // while the object lists pass an empty string and the class name. Keep this pattern so
            // the validator can still name the right collection in its message.
            var validationResults = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingFareInfoReferences, "FareInfoReference", "string", 1, 400);
            if (string.IsNullOrEmpty(validationResults))
            {
                this.UnderlyingFareInfoReferences.Add(fareInfoReference);
            }

            return validationResults;
        }

        /// <summary>
        /// Adds the fare information references.
        /// </summary>
        /// <param name="fareInfoReferences">The fare information references.</param>
        /// <returns>A <see cref="string"/> representing whether the fare information references were added to the collection. Added if empty.</returns>
        /// <exception cref="System.ArgumentNullException">fareInfoReferences is null.</exception>
        public string AddFareInfoReference(ICollection<string> fareInfoReferences)
        {
            Verify.ArgumentIsNotNull("fareInfoReferences", fareInfoReferences);

            // The single-reference overload rejects empty strings, but this overload checks only
            // that the collection is not null. Its elements go into the list unchecked.
            var validationResults = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingFareInfoReferences, "FareInfoReference", "string", fareInfoReferences.Count, 400);
            if (string.IsNullOrEmpty(validationResults))
            {
                this.UnderlyingFareInfoReferences.AddRange(fareInfoReferences);
            }

            return validationResults;
        }

        /// <summary>
        /// Adds the fee information.
        /// </summary>
        /// <param name="feeInfo">The fee information.</param>
        /// <returns>A <see cref="string"/> representing whether the fee information was added to the collection. Added if empty.</returns>
        public string AddFeeInfo(FeeInfo feeInfo)
        {
            // The validator is given "feeInfo" in lower case, unlike the other collections, so the
            // message it returns names this collection that way.
            var validationResults = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingFeeInfos, string.Empty, "feeInfo", 1, 400);
            if (string.IsNullOrEmpty(validationResults))
            {
                this.UnderlyingFeeInfos.Add(feeInfo);
            }

            return validationResults;
        }

        /// <summary>
        /// Adds the specified <see cref="FeeInfo"/>.
        /// </summary>
        /// <param name="feeInfos">The fee information.</param>
        /// <returns>A <see cref="string"/> representing whether the fee information was added to the collection. Added if empty.</returns>
        public string AddFeeInfo(ICollection<FeeInfo> feeInfos)
        {
            // The count is read from feeInfos before any add is attempted, and the whole batch is
            // accepted or refused together, as in the other batch overloads.
            var validationResults = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingFeeInfos, string.Empty, "feeInfo", feeInfos.Count, 400);
            if (string.IsNullOrEmpty(validationResults))
            {
                this.UnderlyingFeeInfos.AddRange(feeInfos);
            }

            return validationResults;
        }

        /// <summary>
        /// Adds the flight option.
        /// </summary>
        /// <param name="flightOption">The flight option.</param>
        /// <returns>A <see cref="string"/> representing whether the flight option was added to the collection. Added if empty.</returns>
        /// <exception cref="System.ArgumentNullException">flightOption is null.</exception>
        public string AddFlightOption(FlightOption flightOption)
        {
            Verify.ArgumentIsNotNull("flightOption", flightOption);

            // A flight option is stored only when the validator returns an empty or null message.
            var validationResults = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingFlightOptions, string.Empty, "FlightOption", 1, 400);
            if (string.IsNullOrEmpty(validationResults))
            {
                this.UnderlyingFlightOptions.Add(flightOption);
            }

            return validationResults;
        }

        /// <summary>
        /// Adds the specified <see cref="FlightOption"/>.
        /// </summary>
        /// <param name="flightOptions">The flight option.</param>
        /// <returns>A <see cref="string"/> representing whether the flight option was added to the collection. Added if empty.</returns>
        /// <exception cref="System.ArgumentNullException">flightOptions is null.</exception>
        public string AddFlightOption(ICollection<FlightOption> flightOptions)
        {
            Verify.ArgumentIsNotNull("flightOptions", flightOptions);

            // The whole batch is checked against the cap of 400 before any flight option is
            // appended.
            var validationResults = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingFlightOptions, string.Empty, "FlightOption", flightOptions.Count, 400);
            if (string.IsNullOrEmpty(validationResults))
            {
                this.UnderlyingFlightOptions.AddRange(flightOptions);
            }

            return validationResults;
        }

        /// <summary>
        /// Adds the passengers.
        /// </summary>
        /// <param name="Person">The passenger.</param>
        /// <returns>A <see cref="string"/> representing whether the passenger was added to the collection. Added if empty.</returns>
        /// <exception cref="System.ArgumentNullException">passengers is null.</exception>
        public string AddPassengers(Person Person)
        {
            // The name passed to the check is "Persons" although the parameter is Person, so that
            // is the name an ArgumentNullException from this overload will report.
            Verify.ArgumentIsNotNull("Persons", Person);

            // Passenger order matters: items are appended in call order and never reordered, so
            // callers must add passengers in the same order they appear in the reservation.
            var validationResults = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingPassengers, string.Empty, "Person", 1, 400);
            if (string.IsNullOrEmpty(validationResults))
            {
                this.UnderlyingPassengers.Add(Person);
            }

            return validationResults;
        }

        /// <summary>
        /// Adds the passengers.
        /// </summary>
        /// <param name="Persons">The passengers.</param>
        /// <returns>A <see cref="string"/> representing whether the passenger was added to the collection. Added if empty.</returns>
        /// <exception cref="System.ArgumentNullException">passengers is null.</exception>
        public string AddPassengers(ICollection<Person> Persons)
        {
            Verify.ArgumentIsNotNull("Persons", Persons);

            // A batch keeps the order of the collection it is given, which matters for passengers
            // because their order must follow the reservation.
            var validationResults = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingPassengers, string.Empty, "Person", Persons.Count, 400);
            if (string.IsNullOrEmpty(validationResults))
            {
                this.UnderlyingPassengers.AddRange(Persons);
            }

            return validationResults;
        }

        /// <summary>
        /// Adds the payment reference.
        /// </summary>
        /// <param name="paymentReference">The payment reference to be sent with the booking.</param>
        /// <returns>A <see cref="string"/> representing whether the payment reference was added to the collection. Added if empty.</returns>
        /// <exception cref="System.ArgumentNullException">paymentReference is null.</exception>
        public string AddPaymentReference(string paymentReference)
        {
            // Only null is rejected here, so an empty payment reference is stored as given.
            Verify.ArgumentIsNotNull("paymentReference", paymentReference);

            // Payment references are appended in call order and duplicates are kept.
            var validationResults = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingPaymentReferences, "PaymentReference", "string", 1, 400);
            if (string.IsNullOrEmpty(validationResults))
            {
                this.UnderlyingPaymentReferences.Add(paymentReference);
            }

            return validationResults;
        }

        /// <summary>
        /// Adds the payment references.
        /// </summary>
        /// <param name="paymentReferences">The payment references to be sent with the booking.</param>
        /// <returns>A <see cref="string"/> representing whether the payment references were added to the collection. Added if empty.</returns>
        /// <exception cref="System.ArgumentNullException">paymentReference is null.</exception>
        public string AddPaymentReference(ICollection<string> paymentReferences)
        {
            Verify.ArgumentIsNotNull("paymentReferences", paymentReferences);

            // A rejected batch leaves the stored payment references exactly as they were.
            var validationResults = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingPaymentReferences, "PaymentReference", "string", paymentReferences.Count, 400);
            if (string.IsNullOrEmpty(validationResults))
            {
                this.UnderlyingPaymentReferences.AddRange(paymentReferences);
            }

            return validationResults;
        }

        /// <summary>
        /// Adds the tax information.
        /// </summary>
        /// <param name="taxInfo">The tax information.</param>
        /// <returns>A <see cref="string"/> representing whether the tax information was added to the collection. Added if empty.</returns>
        /// <exception cref="System.ArgumentNullException">taxInfo is null.</exception>
        public string AddTaxInfo(TaxInfo taxInfo)
        {
            Verify.ArgumentIsNotNull("taxInfo", taxInfo);

            // Each tax info counts toward the cap of 400 for this list only.
            var validationResults = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingTaxInfos, string.Empty, "TaxInfo", 1, 400);
            if (string.IsNullOrEmpty(validationResults))
            {
                this.UnderlyingTaxInfos.Add(taxInfo);
            }

            return validationResults;
        }

        /// <summary>
        /// Adds the tax information.
        /// </summary>
        /// <param name="taxInfos">The tax informations.</param>
        /// <returns>A <see cref="string"/> representing whether the tax information was added to the collection. Added if empty.</returns>
        /// <exception cref="System.ArgumentNullException">taxInfos is null.</exception>
        public string AddTaxInfo(ICollection<TaxInfo> taxInfos)
        {
            Verify.ArgumentIsNotNull("taxInfos", taxInfos);

            // All-or-nothing: a batch that would pass 400 adds none of its tax infos.
            var validationResults = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingTaxInfos, string.Empty, "TaxInfo", taxInfos.Count, 400);
            if (string.IsNullOrEmpty(validationResults))
            {
                this.UnderlyingTaxInfos.AddRange(taxInfos);
            }

            return validationResults;
        }

        /// <summary>
        /// Adds the ticketing modifier references.
        /// </summary>
        /// <param name="ticketingModifierReference">The ticketing modifier references.</param>
        /// <returns>A <see cref="string"/> representing whether the ticketing modifier references were added to the collection. Added if empty.</returns>
        /// <exception cref="System.ArgumentNullException">ticketingModifierReference is null.</exception>
        public string AddTicketingModifierReference(string ticketingModifierReference)
        {
            // Only null is rejected here, so an empty ticketing modifier reference is stored as
            // given.
            Verify.ArgumentIsNotNull("ticketingModifierReference", ticketingModifierReference);

            var validationResults = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingTicketingModifierReferences, "TicketingModifierReference", "string", 1, 400);
            if (string.IsNullOrEmpty(validationResults))
            {
                this.UnderlyingTicketingModifierReferences.Add(ticketingModifierReference);
            }

            return validationResults;
        }

        /// <summary>
        /// Adds the ticketing modifier references.
        /// </summary>
        /// <param name="ticketingModifierReferences">The ticketing modifier references.</param>
        /// <returns>A <see cref="string"/> representing whether the ticketing modifier references were added to the collection. Added if empty.</returns>
        /// <exception cref="System.ArgumentNullException">ticketingModifierReference is null.</exception>
        public string AddTicketingModifierReference(ICollection<string> ticketingModifierReferences)
        {
            Verify.ArgumentIsNotNull("ticketingModifierReferences", ticketingModifierReferences);

            // Items in the batch are not checked for empty strings; only the collection itself
            // must be non-null.
            var validationResults = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingTicketingModifierReferences, "TicketingModifierReference", "string", ticketingModifierReferences.Count, 400);
            if (string.IsNullOrEmpty(validationResults))
            {
                this.UnderlyingTicketingModifierReferences.AddRange(ticketingModifierReferences);
            }

            return validationResults;
        }

        /// <summary>
        /// Adds the specified <see cref="Yield" />.
        /// </summary>
        /// <param name="yield">The yield.</param>
        /// <returns>A <see cref="string"/> representing whether the yield was added to the collection. Added if empty.</returns>
        /// <exception cref="System.ArgumentNullException">yield is null.</exception>
        public string AddYield(Yield yield)
        {
            Verify.ArgumentIsNotNull("yield", yield);

            // A yield is stored only when the validator returns an empty or null message.
            var validationResults = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingYields, string.Empty, "Yield", 1, 400);
            if (string.IsNullOrEmpty(validationResults))
            {
                this.UnderlyingYields.Add(yield);
            }

            return validationResults;
        }

        /// <summary>
        /// Adds the specified <see cref="Yield"/>.
        /// </summary>
        /// <param name="yields">The yields collection.</param>
        /// <returns>A <see cref="string"/> representing whether the yields were added to the collection. Added if empty.</returns>
        /// <exception cref="System.ArgumentNullException">yield is null.</exception>
        public string AddYield(ICollection<Yield> yields)
        {
            Verify.ArgumentIsNotNull("yields", yields);

            // A rejected batch leaves the stored yields exactly as they were.
            var validationResults = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingYields, string.Empty, "Yield", yields.Count, 400);
            if (string.IsNullOrEmpty(validationResults))
            {
                this.UnderlyingYields.AddRange(yields);
            }

            return validationResults;
        }
    }
}
