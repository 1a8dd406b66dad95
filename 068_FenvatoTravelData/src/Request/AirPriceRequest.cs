/*
 * Collects what is needed to price an air itinerary: the itinerary itself, pricing commands,
 * passengers, and optional host reservations, payment methods and points of sale. Each list is
 * private and exposed only through a read-only view, so callers grow it with the matching Add
 * method. That method passes ValidationHelper the current list, the number of items to add and
 * that list's cap, and adds the items only when the returned error text is null or empty. The
 * three constructors differ in what they fill; only the longest sets the pricing modifier, fare
 * rule type and nullable flags, and it turns any Add error text into an ArgumentException.
 */
namespace Fenvato.TravelData.Request
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Text;
    using Fenvato.TravelData.Domain.Air;
    using Fenvato.TravelData.Domain.Common;
    using Fenvato.TravelData.Domain.Enumerations;
    using Fenvato.TravelData.Domain.Services;
    using Fenvato.TravelData.Helpers;
    using Fenvato.TravelData.SharedServices.Common;

    public class AirPriceRequest : BaseRequest
    {
        #region Private Constants

        /// <summary>
        /// One cap of 18 serves two lists, but the pricing-command list and the passenger list are
        /// each checked against it separately, so a request may hold 18 of each.
        /// </summary>
        private const int _maximumCommandsAndPassengers = 18;
        /// <summary>
        /// Cap passed to the helper by both AddHostReservation overloads.
        /// </summary>
        private const int _maximumHostReservations = 9;
        /// <summary>
        /// Cap passed to the helper by both AddPointOfSale overloads; the PointOfSale the longest
        /// constructor builds from privateFarePCC counts toward it.
        /// </summary>
        private const int _maximumPointOfSales = 5;
        /// <summary>
        /// Cap passed to the helper by both AddPaymentMethod overloads.
        /// </summary>
        private const int _maximumObjectLimit = 400;

        #endregion Private Constants

        #region Private Properties

        // Instance
        private ReadOnlyCollection<AirPricingCommand> _readOnlyAirPricingCommands;
        /// <summary>
        /// Each private list below is paired with the read-only view just above it; the public
        /// properties return the view, and only this class changes the list.
        /// </summary>
        private List<AirPricingCommand> _underlyingAirPricingCommands;

        private ReadOnlyCollection<HostReservation> _readOnlyHostReservations;
        private List<HostReservation> _underlyingHostReservations;

        private ReadOnlyCollection<Person> _readOnlyPassengers;
        private List<Person> _underlyingPassengers;

        private ReadOnlyCollection<PaymentMethod> _readOnlyPaymentMethods;
        private List<PaymentMethod> _underlyingPaymentMethods;

        private ReadOnlyCollection<PointOfSale> _readOnlyPointOfSales;
        private List<PointOfSale> _underlyingPointOfSales;

        /// <summary>
        /// Each private accessor passes both fields of its pair to CommonHelper by reference before
        /// returning the list, so constructors and Add methods reach the list only after that
        /// helper call, never through the raw field.
        /// </summary>
        private List<AirPricingCommand> UnderlyingAirPricingCommands
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<AirPricingCommand>(ref _underlyingAirPricingCommands, ref _readOnlyAirPricingCommands);
                return _underlyingAirPricingCommands;
            }
        }

        private List<HostReservation> UnderlyingHostReservations
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<HostReservation>(ref _underlyingHostReservations, ref _readOnlyHostReservations);
                return _underlyingHostReservations;
            }
        }

        private List<Person> UnderlyingPassengers
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<Person>(ref _underlyingPassengers, ref _readOnlyPassengers);
                return _underlyingPassengers;
            }
        }

        private List<PaymentMethod> UnderlyingPaymentMethods
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<PaymentMethod>(ref _underlyingPaymentMethods, ref _readOnlyPaymentMethods);
                return _underlyingPaymentMethods;
            }
        }

        private List<PointOfSale> UnderlyingPointOfSales
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<PointOfSale>(ref _underlyingPointOfSales, ref _readOnlyPointOfSales);
                return _underlyingPointOfSales;
            }
        }

        #endregion Private Properties

        #region Constructors and Destructor

        /// <summary>
        /// <para>
        /// Creates an AirPrice Request.
        /// AirPriceRequest objects created with this constructor MUST use the
        /// AddAirPricingCommand() method to add an AirPricingCommand before the
        /// request is used in the AirService.AirPrice() method.
        /// </para>
        /// <para>
        /// This constructor creates a AirPriceRequest with AirPriceClientType.None
        /// </para>
        /// </summary>
        /// <param name="airItinerary">The AirPrice AirItinerary.</param>
        /// <param name="passenger">The traveler that will be priced.</param>
        public AirPriceRequest(AirItinerary airItinerary, Person passenger)
        {
            Verify.ArgumentIsNotNull("airItinerary", airItinerary);
            Verify.ArgumentIsNotNull("passenger", passenger);

            // Only this constructor sets the client type; the other two leave it at the enum's
            // default value.
            this.AirPriceClientType = AirPriceClientType.None;
            this.AirItinerary = airItinerary;

            // The passenger goes into the list directly rather than through AddPassenger; as the
            // first entry of a new request it is far below the cap of 18.
            this.UnderlyingPassengers.Add(passenger);
        }

        /// <summary>
        /// Creates an AirPrice Request.
        /// </summary>
        /// <param name="airItinerary">The AirPrice AirItinerary.</param>
        /// <param name="airPricingCommand">The AirPrice AirPricingCommand.</param>
        /// <param name="passenger">The traveler that will be priced.</param>
        public AirPriceRequest(AirItinerary airItinerary, AirPricingCommand airPricingCommand, Person passenger)
        {
            Verify.ArgumentIsNotNull("airItinerary", airItinerary);
            Verify.ArgumentIsNotNull("airPricingCommand", airPricingCommand);
            Verify.ArgumentIsNotNull("passenger", passenger);

            // After this constructor, CheckOBFees, IgnoreAvailability and FareRuleType stay null
            // and AirPricingModifier stays unset, since none of them is assigned here.
            this.AirItinerary = airItinerary;

            this.UnderlyingAirPricingCommands.Add(airPricingCommand);
            this.UnderlyingPassengers.Add(passenger);
        }

        /// <summary>
        /// Creates an AirPrice Request.
        /// </summary>
        /// <param name="airItinerary">The AirPrice AirItinerary.</param>
        /// <param name="airPricingCommands">A collection of AirPricingCommand objects that
        /// make up the AirPrice request.</param>
        /// <param name="passengers">A collection of Person objects representing the passengers
        /// that will be priced.</param>
        public AirPriceRequest(AirItinerary airItinerary, ICollection<AirPricingCommand> airPricingCommands,
            ICollection<Person> passengers, AirPricingModifier airPricingModifier, FareRuleType fareRuleType,
            bool checkOBFees, bool ignoreAvailability, string supplierCode, string privateFarePCC = null)
        {
            Verify.ArgumentIsNotNull("airItinerary", airItinerary);
            Verify.ArgumentIsNotNull("airPricingCommands", airPricingCommands);
            Verify.ArgumentIsNotNull("passengers", passengers);

            // Both empty-collection messages are gathered before throwing, so two empty
            // collections are reported together in one exception; the trailing spaces on the first
            // message keep the two sentences apart.
            StringBuilder missingArguments = new StringBuilder();
            if (airPricingCommands.Count == 0)
            {
                missingArguments.Append("Cannot create an AirPriceRequest without an AirPricingCommand.  ");
            }

            if (passengers.Count == 0)
            {
                missingArguments.Append("Cannot create an AirPriceRequest without a Passenger.");
            }

            if (missingArguments.Length > 0)
            {
                throw new ArgumentException(missingArguments.ToString());
            }

            // The builder is empty at this point, because any text in it would already have
            // thrown, so it can be reused to gather the Add errors.
            this.AirItinerary = airItinerary;
            // The error strings from these Add calls are collected. If there are more than 18
            // commands or passengers, construction fails instead of leaving that list empty.
            missingArguments.Append(this.AddAirPricingCommand(airPricingCommands));
            // StringBuilder.Append adds nothing for a null or empty string, so when both Add calls
            // succeed the length stays zero and no exception follows.
            missingArguments.Append(this.AddPassenger(passengers));
            if (missingArguments.Length > 0)
            {
                throw new ArgumentException(missingArguments.ToString());
            }
            this.AirPricingModifier = airPricingModifier;
            this.FareRuleType = fareRuleType;
            this.CheckOBFees = checkOBFees;
            this.IgnoreAvailability = ignoreAvailability;
            // The PointOfSale below receives the supplierCode string when it is built, so later
            // assigning SupplierCode does not change that point of sale.
            this.SupplierCode = supplierCode;


            // A null or empty privateFarePCC adds no point of sale; otherwise one is added through
            // AddPointOfSale and so is checked against the cap of 5 like any other.
            if (!string.IsNullOrEmpty(privateFarePCC))
            {
                this.AddPointOfSale(new PointOfSale(supplierCode, privateFarePCC));
            }
        }

        #endregion Constructors and Destructor

        #region Public Methods and Operators

        /// <summary>
        /// Set only by the constructors, and each of the three requires it to be non-null.
        /// </summary>
        public AirItinerary AirItinerary { get; private set; }

        public ReadOnlyCollection<AirPricingCommand> AirPricingCommands
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<AirPricingCommand>(ref _underlyingAirPricingCommands, ref _readOnlyAirPricingCommands);
                return _readOnlyAirPricingCommands;
            }
        }

        /// <summary>
        /// The internal setter lets code in this assembly change the modifier after construction;
        /// outside callers can supply it only through the longest constructor.
        /// </summary>
        public AirPricingModifier AirPricingModifier { get; internal set; }

        public AirPriceClientType AirPriceClientType { get; internal set; }

        /// <summary>
        /// Stays null unless the longest constructor ran, which always gives it a true or false
        /// value.
        /// </summary>
        public bool? CheckOBFees { get; internal set; }

        /// <summary>
        /// ATPCO NSCC ID
        /// </summary>
        public string NsccId { get; set; }

        /// <summary>
        /// ATPCO CheckOBFee
        /// </summary>
        public string CheckOBFee { get; set; }

        /// <summary>
        /// Null after the first two constructors; the longest takes a non-nullable FareRuleType, so
        /// it always gives this a value.
        /// </summary>
        public FareRuleType? FareRuleType { get; internal set; }

        /// <summary>
        /// Filled only through AddHostReservation; no constructor adds to it.
        /// </summary>
        public ReadOnlyCollection<HostReservation> HostReservations
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<HostReservation>(ref _underlyingHostReservations, ref _readOnlyHostReservations);
                return _readOnlyHostReservations;
            }
        }

        /// <summary>
        /// Stays null unless the longest constructor ran, which always gives it a true or false
        /// value.
        /// </summary>
        public bool? IgnoreAvailability { get; internal set; }

        /// <summary>
        /// Publicly settable and not assigned by any constructor.
        /// </summary>
        public OptionalServiceInfo OptionalServiceInfo { get; set; }

        /// <summary>
        /// Holds at least one entry once any constructor has returned: the first two add the given
        /// passenger, and the longest rejects an empty collection.
        /// </summary>
        public ReadOnlyCollection<Person> Passengers
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<Person>(ref _underlyingPassengers, ref _readOnlyPassengers);
                return _readOnlyPassengers;
            }
        }

        /// <summary>
        /// Filled only through AddPaymentMethod; no constructor adds to it.
        /// </summary>
        public ReadOnlyCollection<PaymentMethod> PaymentMethods
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<PaymentMethod>(ref _underlyingPaymentMethods, ref _readOnlyPaymentMethods);
                return _readOnlyPaymentMethods;
            }
        }

        /// <summary>
        /// Besides AddPointOfSale calls, the longest constructor adds one entry here when it is
        /// given a non-empty privateFarePCC.
        /// </summary>
        public ReadOnlyCollection<PointOfSale> PointOfSales
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<PointOfSale>(ref _underlyingPointOfSales, ref _readOnlyPointOfSales);
                return _readOnlyPointOfSales;
            }
        }

        /// <summary>
        /// Set by the longest constructor and publicly settable afterwards.
        /// </summary>
        public string SupplierCode { get; set; }

        /// <summary>
        /// Add an AirPricingCommand to be executed in a single request.
        /// </summary>
        /// <param name="command">A request associated with a specific itinerary criteria section.</param>
        /// <returns>An error string that will be null when the AirPricingCommand is added.</returns>
        public string AddAirPricingCommand(AirPricingCommand command)
        {
            Verify.ArgumentIsNotNull("command", command);

            // The helper gets the current list, the number of items about to be added (1 here) and
            // the cap of 18; the command is added only if the returned text is null or empty, and
            // that text goes back to the caller to check.
            string errors = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingAirPricingCommands, string.Empty,
                "AirPricingCommand", 1, _maximumCommandsAndPassengers);

            if (string.IsNullOrEmpty(errors))
            {
                this.UnderlyingAirPricingCommands.Add(command);
            }

            return errors;
        }

        /// <summary>
        /// The whole collection is checked in one call using commands.Count, so either every
        /// command is added or none is; the longest constructor relies on this.
        /// </summary>
        public string AddAirPricingCommand(ICollection<AirPricingCommand> commands)
        {
            Verify.ArgumentIsNotNull("commands", commands);

            string errors = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingAirPricingCommands, string.Empty,
                "AirPricingCommand", commands.Count, _maximumCommandsAndPassengers);

            if (string.IsNullOrEmpty(errors))
            {
                // AddRange keeps the order in which the collection enumerates its items.
                this.UnderlyingAirPricingCommands.AddRange(commands);
            }

            return errors;
        }

        public string AddHostReservation(HostReservation hostReservation)
        {
            Verify.ArgumentIsNotNull("hostReservation", hostReservation);

            // Same pattern as the command overload, but checked against the host reservation cap
            // of 9.
            string errors = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingHostReservations, string.Empty,
                "HostReservation", 1, _maximumHostReservations);

            if (string.IsNullOrEmpty(errors))
            {
                this.UnderlyingHostReservations.Add(hostReservation);
            }

            return errors;
        }

        /// <summary>
        /// All or none: one check covers hostReservations.Count, so a batch that fails the check
        /// adds nothing.
        /// </summary>
        public string AddHostReservation(ICollection<HostReservation> hostReservations)
        {
            Verify.ArgumentIsNotNull("hostReservations", hostReservations);

            string errors = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingHostReservations, string.Empty,
                "HostReservation", hostReservations.Count, _maximumHostReservations);

            if (string.IsNullOrEmpty(errors))
            {
                this.UnderlyingHostReservations.AddRange(hostReservations);
            }

            return errors;
        }

        public string AddPassenger(Person passenger)
        {
            Verify.ArgumentIsNotNull("passenger", passenger);

            // Checked only against the passenger list, with the same cap of 18 that the command
            // list uses separately.
            string errors = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingPassengers, string.Empty,
                "Person", 1, _maximumCommandsAndPassengers);

            if (string.IsNullOrEmpty(errors))
            {
                this.UnderlyingPassengers.Add(passenger);
            }

            return errors;
        }

        /// <summary>
        /// All or none: one check covers passengers.Count; the longest constructor calls this and
        /// throws on any returned text.
        /// </summary>
        public string AddPassenger(ICollection<Person> passengers)
        {
            Verify.ArgumentIsNotNull("passengers", passengers);

            string errors = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingPassengers, string.Empty,
                "Person", passengers.Count, _maximumCommandsAndPassengers);

            if (string.IsNullOrEmpty(errors))
            {
                this.UnderlyingPassengers.AddRange(passengers);
            }

            return errors;
        }

        public string AddPaymentMethod(PaymentMethod paymentMethod)
        {
            Verify.ArgumentIsNotNull("paymentMethod", paymentMethod);

            // Checked against the payment method cap of 400.
            string errors = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingPaymentMethods, string.Empty,
                "PaymentMethod", 1, _maximumObjectLimit);

            if (string.IsNullOrEmpty(errors))
            {
                this.UnderlyingPaymentMethods.Add(paymentMethod);
            }

            return errors;
        }

        /// <summary>
        /// All or none: one check covers paymentMethods.Count before AddRange runs.
        /// </summary>
        public string AddPaymentMethod(ICollection<PaymentMethod> paymentMethods)
        {
            Verify.ArgumentIsNotNull("paymentMethods", paymentMethods);

            string errors = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingPaymentMethods, string.Empty,
                "PaymentMethod", paymentMethods.Count, _maximumObjectLimit);

            if (string.IsNullOrEmpty(errors))
            {
                this.UnderlyingPaymentMethods.AddRange(paymentMethods);
            }

            return errors;
        }

        public string AddPointOfSale(PointOfSale pointOfSale)
        {
            Verify.ArgumentIsNotNull("pointOfSale", pointOfSale);

            // Checked against the point-of-sale cap of 5, which the constructor-added PCC entry
            // also uses up.
            string errors = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingPointOfSales, string.Empty,
                "PointOfSale", 1, _maximumPointOfSales);

            if (string.IsNullOrEmpty(errors))
            {
                this.UnderlyingPointOfSales.Add(pointOfSale);
            }

            return errors;
        }

        /// <summary>
        /// All or none: one check covers pointOfSales.Count before AddRange runs.
        /// </summary>
        public string AddPointOfSale(ICollection<PointOfSale> pointOfSales)
        {
            Verify.ArgumentIsNotNull("pointOfSales", pointOfSales);

            string errors = ValidationHelper.ValidateMaximumInCollection(this.UnderlyingPointOfSales, string.Empty,
                "PointOfSale", pointOfSales.Count, _maximumPointOfSales);

            if (string.IsNullOrEmpty(errors))
            {
                this.UnderlyingPointOfSales.AddRange(pointOfSales);
            }

            return errors;
        }

        /// <summary>
        /// Assigns the AccessContext inherited from BaseRequest, replacing any earlier value, with
        /// no null check here.
        /// </summary>
        public void AddAccessContext(AccessContext accessContext)
        {
            this.AccessContext = accessContext;
        }

        #endregion Public Methods and Operators
    }
}
