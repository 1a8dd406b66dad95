namespace Fenvato.Smartpanel.Models.Air
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using Fenvato.Smartpanel.Enumerations;
    using Fenvato.Smartpanel.Interfaces.Models.Air;
    using Fenvato.Smartpanel.Models.Helpers;
    using Fenvato.TravelData;

    /// <summary>
    /// Class for Flight Submode
    /// </summary>
    [Serializable]
    public class AirLegModel : IAirLegModel, INotifyPropertyChanged
    {
        /// <summary>
        /// The is included
        /// </summary>
        private bool isIncluded;
        /// <summary>
        /// The segment number
        /// </summary>
        private int segmentNumber;
        /// <summary>
        /// The flight number
        /// </summary>
        private string flightNumber;
        /// <summary>
        /// The departure date
        /// </summary>
        private DateTime departureDate;
        /// <summary>
        /// From
        /// </summary>
        private string from;
        /// <summary>
        /// From location
        /// </summary>
        [NonSerialized]
        private IataLocation fromLocation;
        /// <summary>
        /// From location is airport
        /// </summary>
        private bool fromLocationIsAirport;
        /// <summary>
        /// Expand TO ALL AIRPORT FROM ORIGIN
        /// </summary>
        private string expandToAllAirportFromOrigin;
        /// <summary>
        /// To flight
        /// </summary>
        private string to;
        /// <summary>
        /// To location
        /// </summary>
        [NonSerialized]
        private IataLocation toLocation;
        /// <summary>
        /// To location is airport
        /// </summary>
        private bool toLocationIsAirport;
        /// <summary>
        /// Expand TO ALL AIRPORT FROM DESTINATION
        /// </summary>
        private string expandToAllAirportFromDestination;
        /// <summary>
        /// The TimeOfDay
        /// </summary>
        private ObservableCollection<string> timeOfDay;
        /// <summary>
        /// The selectedTimeOfDayValue
        /// </summary>
        private string selectedTimeOfDayValue;
        /// <summary>
        /// The selected class service value
        /// </summary>
        private ClassOfService selectedClassServiceValue;
        /// <summary>
        /// The class of services
        /// </summary>
        private ObservableCollection<ICabinClassModel> classOfservices;
        /// <summary>
        /// The bookingClass
        /// </summary>
        private string bookingClass;
        /// <summary>
        /// Dicrect flights only
        /// </summary>
        private string directFlightsOnly;
        /// <summary>
        /// Display modifiers with direct flight
        /// </summary>
        private bool displayModifiersDirectFlight;
        /// <summary>
        /// The selected carrier value.
        /// </summary>
        private string selectedCarrierValue;
        /// <summary>
        /// Validating carrier
        /// </summary>
        private string carrierIncludeExclude;
        /// <summary>
        /// Value of carrier Connection
        /// </summary>
        private string carrierConnection;
        /// <summary>
        /// The fare types
        /// </summary>
        private ObservableCollection<IFareTypeModel> fareTypes;
        /// <summary>
        /// The fare type
        /// </summary>
        private FareType fareType;
        /// <summary>
        /// The selected account code
        /// </summary>
        private string selectedAccountCode;
        /// <summary>
        /// The account codes
        /// </summary>
        private ObservableCollection<string> accountCodes;
        /// <summary>
        /// The search group in Impact instructions
        /// </summary>
        private SearchGroup searchGroup;
        /// <summary>
        /// The air pricing modifiers
        /// </summary>
        private IAirPricingModifiersModel airPricingModifiers;
        /// <summary>
        /// The air availability modifiers
        /// </summary>
        private IAirAvailabilityModifiersModel airAvailabilityModifiers;
        /// <summary>
        /// The selected Value for Include via Fare Source
        /// </summary>
        private string selectedViaIncludeExcludeValue;
        /// <summary>
        /// The type of time selected value.
        /// </summary>
        private ObservableCollection<string> typeOfTime;
        /// <summary>
        /// The selected Value for Type Of Time.
        /// </summary>
        private string selectedTypeOfTimeValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="AirLegModel"/> class.
        /// </summary>
        public AirLegModel()
        {
            this.isIncluded = true;
            this.segmentNumber = 0;
            this.bookingClass = string.Empty;
            this.flightNumber = string.Empty;
            this.departureDate = DateTime.Now;
            this.directFlightsOnly = string.Empty;
            this.selectedAccountCode = string.Empty;
            this.expandToAllAirportFromOrigin = "N";
            this.expandToAllAirportFromDestination = "N";
            this.airPricingModifiers = new AirPricingModifiersModel();
            this.airAvailabilityModifiers = new AirAvailabilityModifiersModel();

            this.classOfservices = new ObservableCollection<ICabinClassModel>();
            foreach (var enumItem in EnumerableDescriptionHelper.GetValues(typeof(ClassOfService)))
            {
                this.classOfservices.Add(new CabinClassModel() { ClassOfService = (ClassOfService)enumItem.Key });
            }

            this.fareTypes = new ObservableCollection<IFareTypeModel>();
            foreach (var enumItem in EnumerableDescriptionHelper.GetValues(typeof(FareType)))
            {
                this.fareTypes.Add(new FareTypeModel() { FareType = (FareType)enumItem.Key });
            }

            // The default cabin is whichever value the enum helper lists first. First() throws if
            // that list is empty.
            this.SelectedClassServiceValue = this.classOfservices.First().ClassOfService;
            // The FareType setter writes into AirPricingModifiers, so the modifiers must be
            // created before this line.
            this.FareType = Properties.Settings.Default.FareTypeDefault;
            this.timeOfDay = this.GetDefaultTimeOfDay();
            // Both fields are written directly so that no DepartureDate recalculation runs while
            // the departure date is first being set up. "ANY" would leave the time unchanged in
            // any case.
            this.selectedTimeOfDayValue = this.TimeOfDay.First();
            this.TypeOfTime = this.GetDefaultTypeOfTime();
            // TypeOfTime must be filled first, because First() throws on an empty collection.
            this.SelectedTypeOfTimeValue = this.TypeOfTime.First();
            this.accountCodes = new ObservableCollection<string>();
            this.PolicyAccountCodes = new List<string>();
            this.PnrAccountCodes = new List<string>();
            // This is set to true so that the setter does not clear
            // SelectedViaIncludeExcludeValue.
            this.DisplayModifiersDirectFlight = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AirLegModel"/> class.
        /// </summary>
        /// <param name="baseAirLeg">The AirLeg to copy.</param>
        public AirLegModel(AirLegModel baseAirLeg)
        {
            this.isIncluded = true;
            this.segmentNumber = 0;
            this.bookingClass = string.Empty;
            this.flightNumber = string.Empty;
            this.departureDate = DateTime.Now;
            this.directFlightsOnly = string.Empty;
            // Here the fields start as empty strings rather than "N". The Should... properties
            // still read false, but the string properties return empty.
            this.expandToAllAirportFromOrigin = string.Empty;
            this.expandToAllAirportFromDestination = string.Empty;
            this.airAvailabilityModifiers = new AirAvailabilityModifiersModel();
            // This must be created before the FareType assignment below, which touches these
            // modifiers.
            this.airPricingModifiers = new AirPricingModifiersModel();

            this.classOfservices = new ObservableCollection<ICabinClassModel>();
            foreach (var enumItem in EnumerableDescriptionHelper.GetValues(typeof(ClassOfService)))
            {
                this.classOfservices.Add(new CabinClassModel() { ClassOfService = (ClassOfService)enumItem.Key });
            }

            this.fareTypes = new ObservableCollection<IFareTypeModel>();
            foreach (var enumItem in EnumerableDescriptionHelper.GetValues(typeof(FareType)))
            {
                this.fareTypes.Add(new FareTypeModel() { FareType = (FareType)enumItem.Key });
            }

            this.SelectedClassServiceValue = this.classOfservices.First().ClassOfService;
            this.FareType = Properties.Settings.Default.FareTypeDefault;
            this.timeOfDay = this.GetDefaultTimeOfDay();
            this.selectedTimeOfDayValue = this.TimeOfDay.First();
            this.TypeOfTime = this.GetDefaultTypeOfTime();
            this.SelectedTypeOfTimeValue = this.TypeOfTime.First();
            this.DisplayModifiersDirectFlight = true;

            // Only fare type, account codes and pricing modifiers come from the base leg. Route,
            // date, time, cabin, carrier and availability modifiers keep this constructor's
            // values.
            if (baseAirLeg != null)
            {
                // Writing the field skips the setter, so PrivateFieldsEnabled is not updated from
                // this value here.
                this.fareType = baseAirLeg.FareType;
                // The code is copied as stored, without going through the upper-casing setter.
                this.selectedAccountCode = baseAirLeg.selectedAccountCode;
                // New collections are built so that adding or removing codes on one leg does not
                // change the other.
                this.accountCodes = new ObservableCollection<string>(baseAirLeg.accountCodes);
                this.PolicyAccountCodes = new List<string>(baseAirLeg.PolicyAccountCodes);
                this.PnrAccountCodes = new List<string>(baseAirLeg.PnrAccountCodes);

                ////To affect the rest of this leg copy the modifiers. 
                ////listOflegsForSegment is a list of the reference to this leg.
                var listOflegsForSegment = new List<IAirLegModel>
                {
                    this
                };

                // The base leg's pricing modifiers are applied to a one-element list that holds
                // only this leg.
                baseAirLeg.AirPricingModifiers.ApplyModifiersToLegs(listOflegsForSegment);
            }
            else
            {
                // A null base gives the same account and fare defaults as the parameterless
                // constructor.
                this.selectedAccountCode = string.Empty;
                this.accountCodes = new ObservableCollection<string>();
                this.PolicyAccountCodes = new List<string>();
                this.PnrAccountCodes = new List<string>();
                this.fareType = Properties.Settings.Default.FareTypeDefault;
            }
        }

        /// <summary>
        /// Occurs when [property changed].
        /// </summary>
        [field:NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the value if this leg is to be included or not.
        /// </summary>
        public bool IsIncluded
        {
            get
            {
                return this.isIncluded;
            }

            set
            {
                this.isIncluded = value;
                this.OnPropertyChanged("IsIncluded");
            }
        }

        /// <summary>
        /// Gets or sets the segment number.
        /// </summary>
        public int SegmentNumber
        {
            get
            {
                return this.segmentNumber;
            }

            set
            {
                this.segmentNumber = value;
                this.OnPropertyChanged("SegmentNumber");
            }
        }

        /// <summary>
        /// Gets or sets the flight number.
        /// </summary>
        public string FlightNumber
        {
            get
            {
                return this.flightNumber;
            }

            set
            {
                this.flightNumber = value;
                this.OnPropertyChanged("FlightNumber");
            }
        }

        /// <summary>
        /// Gets or sets the departure date.
        /// </summary>
        public DateTime DepartureDate
        {
            get
            {
                return this.departureDate;
            }

            // Dates more than two days before today are taken to mean next year, so the year is
            // bumped and the time of day is kept. Only whole dates are compared. With today as the
            // 10th, the 7th moves a year ahead, while the 8th stays. By DateTime.AddYears, 29
            // February becomes 28 February.
            set
            {
                ////The Date should not be before StartDateInRange. Add years if this is the case.
                this.departureDate = (value.Date < DateTime.Now.Date.AddDays(-2)) ? value.AddYears(1) : value;

                this.OnPropertyChanged("DepartureDate");
            }
        }
        
        /// <summary>
        /// Gets the date from which we allow to shop (this will never change).
        /// </summary>
        public DateTime StartDateInRange 
        {
            get
            {
                // This keeps the current time of day, unlike the DepartureDate setter, which
                // compares whole dates against the same two-day offset.
                return DateTime.Now.AddDays(-2);
            }
        }

        /// <summary>
        /// Gets the last date we allow to shop.
        /// This is last day in a year from Today. A leap year will allow one day further away.
        /// </summary>
        public DateTime LastDateInRange
        {
            get
            {
                // The leap test uses the current year only. That gives now plus 364 days in a leap
                // year and now plus 363 days otherwise. The time of day is kept.
                return DateTime.Now.AddDays((DateTime.IsLeapYear(DateTime.Now.Year) ? 365 : 364) - 1);
            }
        }

        /// <summary>
        /// Gets or sets From flight.
        /// </summary>
        public string From
        { 
            get
            {
                    return this.from;
            }

            set
            {
                // A null value is ignored and the previous code is kept.
                if (value == null)
                {
                    return;
                }

                this.from = value;
                this.OnPropertyChanged("From");
            }
        }

        /// <summary>
        /// Gets or sets From Location.
        /// </summary>
        public IataLocation FromLocation
        {
            get
            {
                return this.fromLocation;
            }

            set
            {
                this.fromLocation = value;
                // From ignores null, so a null location is turned into an empty code here to clear
                // it.
                this.From = (this.fromLocation is null) ? string.Empty : this.fromLocation.Code;
                // The airport flag is kept in a serialized field so that OnDeserialized can
                // rebuild the location type.
                this.fromLocationIsAirport = (this.fromLocation is null) ? false : this.fromLocation.IsAirport;

                this.OnPropertyChanged("FromLocation");
            }
        }

        /// <summary>
        /// Gets or sets the Expand To All Aiport From Origin.
        /// </summary>
        public string ExpandToAllAirportFromOrigin
        {
            get
            {
                return this.expandToAllAirportFromOrigin;
            }

            set
            {
                this.expandToAllAirportFromOrigin = value;
                this.OnPropertyChanged("ExpandToAllAirportFromOrigin");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether should Expand To All Aiport From Origin.
        /// </summary>
        public bool ShouldExpandToAllAirportFromOrigin
        {
            get
            {
                // Only an exact "Y" counts as true. "y", "N", empty and null all read false.
                return (this.expandToAllAirportFromOrigin == "Y") ? true : false;
            }

            set
            {
                // The notice names the string property, not this bool one.
                this.expandToAllAirportFromOrigin = value ? "Y" : "N";
                this.OnPropertyChanged("ExpandToAllAirportFromOrigin");
            }
        }

        /// <summary>
        /// Gets or sets To flight.
        /// </summary>
        public string To
        {
            get
            {
                return this.to;
            }

            set
            {
                if (value == null)
                {
                    return;
                }

                this.to = value;
                this.OnPropertyChanged("To");
            }
        }

        /// <summary>
        /// Gets or sets To Location.
        /// </summary>
        public IataLocation ToLocation
        {
            get
            {
                return this.toLocation;
            }

            set
            {
                this.toLocation = value;
                this.To = (this.toLocation is null) ? string.Empty : this.ToLocation.Code;
                this.toLocationIsAirport = (this.toLocation is null) ? false : this.toLocation.IsAirport;

                this.OnPropertyChanged("ToLocation");
            }
        }

        /// <summary>
        /// Gets or sets the Expand To All Aiport From Destination.
        /// </summary>
        public string ExpandToAllAirportFromDestination
        {
            get
            {
                return this.expandToAllAirportFromDestination;
            }

            set
            {
                this.expandToAllAirportFromDestination = value;
                this.OnPropertyChanged("ExpandToAllAirportFromDestination");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Expand To All Aiport From Destination.
        /// </summary>
        public bool ShouldExpandToAllAirportFromDestination
        {
            get
            {
                return (this.expandToAllAirportFromDestination == "Y") ? true : false;
            }

            set
            {
                this.expandToAllAirportFromDestination = value ? "Y" : "N";
                this.OnPropertyChanged("ExpandToAllAirportFromDestination");
            }
        }

        /// <summary>
        /// Gets or sets the time of day.
        /// </summary>
        public ObservableCollection<string> TimeOfDay
        {
            get
            {
                return this.timeOfDay;
            }

            set
            {
                this.timeOfDay = value;
                this.OnPropertyChanged("TimeOfDay");
            }
        }

        /// <summary>
        /// Gets or sets the selected time of day value.
        /// </summary>
        public string SelectedTimeOfDayValue
        {
            get
            {
                // Falls back to the first entry, "ANY" by default, when nothing has been stored.
                // TimeOfDay must then be non-empty.
                return this.selectedTimeOfDayValue ?? this.TimeOfDay.First();
            }

            set
            {
                if (value == null)
                {
                    return;
                }

                this.selectedTimeOfDayValue = value;
                this.OnPropertyChanged("SelectedTimeOfDayValue");
                // This runs after the new value is stored and announced. Writing through
                // DepartureDate raises its own change notice and re-applies the past-date rule.
                this.DepartureDate = this.GetDepartureDateWithDateTimeUpdated(value);
            }
        }

        /// <summary>
        /// Gets or sets the class of service.
        /// </summary>
        public ClassOfService SelectedClassServiceValue
        {
            get
            {
                return this.selectedClassServiceValue;
            }

            set
            {
                this.selectedClassServiceValue = value;
                this.OnPropertyChanged("SelectedClassServiceValue");
            }
        }

        /// <summary>
        /// Gets or sets the class of services.
        /// </summary>
        public ObservableCollection<ICabinClassModel> ClassOfServices
        {
            get
            {
                return this.classOfservices;
            }

            set
            {
                this.classOfservices = value;
                this.OnPropertyChanged("ClassOfServices");
            }
        }

        /// <summary>
        /// Gets or sets the booking class.
        /// </summary>
        public string BookingClass
        {
            get
            {
                return this.bookingClass;
            }

            set
            {
                // No change notice is raised for this property.
                this.bookingClass = value;
            }
        }

        /// <summary>
        /// Gets or sets the dicrect flights only.
        /// </summary>
        public string DirectFlightsOnly
        {
            get
            {
                return this.directFlightsOnly;
            }

            set
            {
                // "Y" or "D", case-sensitive, hides the routing modifiers and clears the via
                // value. Any other value, including null, shows them.
                this.DisplayModifiersDirectFlight = !(value == "Y" || value == "D");
                this.directFlightsOnly = value;
                this.OnPropertyChanged("DirectFlightsOnly");
                // This must follow the field assignment, because SetRoutingModifiers reads the
                // field.
                this.SetRoutingModifiers();
            }
        }

        /// <summary>
        /// Gets or sets the display modifiers direct flight.
        /// </summary>
        public bool DisplayModifiersDirectFlight
        {
            get
            {
                return this.displayModifiersDirectFlight;
            }

            set
            {
                this.displayModifiersDirectFlight = value;
                // Hiding the modifiers drops any via selection, so a hidden value is not kept.
                if (!value)
                {
                    this.SelectedViaIncludeExcludeValue = string.Empty;
                }

                this.OnPropertyChanged("DisplayModifiersDirectFlight");
            }
        }

        /// <summary>
        /// Gets or sets the Value for Carrier Include/ Exclude
        /// </summary>
        public string CarrierIncludeExclude
        {
            get
            {
                // Null is turned into empty on read, without raising a change notice.
                if (string.IsNullOrEmpty(this.carrierIncludeExclude))
                {
                    this.carrierIncludeExclude = string.Empty;
                }

                return this.carrierIncludeExclude;
            }

            set
            {
                this.carrierIncludeExclude = value;
                this.OnPropertyChanged("CarrierIncludeExclude");
            }
        }

        /// <summary>
        /// Gets or sets the selected carrier value.
        /// </summary>
        /// <value>
        /// The selected carrier value.
        /// </value>
        public string SelectedCarrierValue
        {
            get
            {
                return this.selectedCarrierValue;
            }

            set
            {
                this.selectedCarrierValue = value;
                this.OnPropertyChanged("SelectedCarrierValue");
            }
        }

        /// <summary>
        /// Gets or sets the Value for Carrier Connection
        /// </summary>
        /// <value>
        /// The Carrier Connection Value.
        /// </value>
        public string CarrierConnection
        {
            get
            {
                if (string.IsNullOrEmpty(this.carrierConnection))
                {
                    this.carrierConnection = string.Empty;
                }

                return this.carrierConnection;
            }

            set
            {
                this.carrierConnection = value;
                this.OnPropertyChanged("CarrierConnection");
            }
        }

        /// <summary>
        /// Gets or sets the Fare Types.
        /// </summary>
        /// <value>Fare Types.</value>
        public ObservableCollection<IFareTypeModel> FareTypes
        {
            get
            {
                return this.fareTypes;
            }

            set
            {
                this.fareTypes = value;
                this.OnPropertyChanged("FareTypes");
            }
        }

        /// <summary>
        /// Gets or sets the selected fare type.
        /// </summary>
        public FareType FareType
        {
            get
            {
                return this.fareType;
            }

            set
            {
                // AirPricingModifiers must be non-null here. Private fields are enabled only for
                // FareType.Private.
                this.AirPricingModifiers.PrivateFieldsEnabled = (value == FareType.PrivateOnly);

                this.fareType = value;

                this.OnPropertyChanged("FareType");
            }
        }

        /// <summary>
        /// Gets or sets the selected account code.
        /// </summary>
        public string SelectedAccountCode
        {
            get
            {
                return this.selectedAccountCode;
            }

            set
            {
                if (value == null)
                {
                    return;
                }

                // Stored upper-cased with the invariant culture, so "abc1" becomes "ABC1". A null
                // value is ignored.
                this.selectedAccountCode = value.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
                this.OnPropertyChanged("SelectedAccountCode");
            }
        }

        /// <summary>
        /// Gets or sets the account codes.
        /// </summary>
        public ObservableCollection<string> AccountCodes
        {
            get
            {
                return this.accountCodes;
            }

            set
            {
                // No change notice is raised when the collection is replaced.
                this.accountCodes = value;
            }
        }

        /// <summary>
        /// Gets or sets the policy account codes.
        /// </summary>
        public List<string> PolicyAccountCodes { get; set; }

        /// <summary>
        /// Gets or sets the pnr account codes.
        /// </summary>
        public List<string> PnrAccountCodes { get; set; }

        /// <summary>
        /// Gets or sets the search group impact.
        /// </summary>
        public SearchGroup SearchGroup
        {
            get
            {
                return this.searchGroup;
            }

            set
            {
                this.searchGroup = value;
                this.OnPropertyChanged("SearchGroup");
            }
        }

        /// <summary>
        /// Gets or sets the air pricing modifiers.
        /// </summary>
        public IAirPricingModifiersModel AirPricingModifiers
        {
            get
            {
                return this.airPricingModifiers;
            }

            set
            {
                this.airPricingModifiers = value;
                this.OnPropertyChanged("AirPricingModifiers");
            }
        }

        /// <summary>
        /// Gets or sets the air availability modifiers.
        /// </summary>
        public IAirAvailabilityModifiersModel AirAvailabilityModifiers
        {
            get
            {
                return this.airAvailabilityModifiers;
            }

            set
            {
                this.airAvailabilityModifiers = value;
                this.OnPropertyChanged("AirAvailabilityModifiers");
            }
        }

        /// <summary>
        /// Gets or sets the Value for Supplier Include/ Exclude
        /// </summary>
        public string SelectedViaIncludeExcludeValue
        {
            get
            {
                return this.selectedViaIncludeExcludeValue;
            }

            set
            {
                this.selectedViaIncludeExcludeValue = value;
                this.OnPropertyChanged("SelectedViaIncludeExcludeValue");
            }
        }

        /// <summary>
        /// Gets or sets the type of time.
        /// </summary>
        public ObservableCollection<string> TypeOfTime
        {
            get
            {
                return this.typeOfTime;
            }

            set
            {
                this.typeOfTime = value;
                this.OnPropertyChanged("TypeOfTime");
            }
        }

        /// <summary>
        /// Gets or sets the selected type of time value.
        /// </summary>
        public string SelectedTypeOfTimeValue
        {
            get
            {
                // The setter accepts null, and the getter then returns the first entry, "DEP.
                // AFTER" by default.
                return this.selectedTypeOfTimeValue ?? this.TypeOfTime.First();
            }

            set
            {
                this.selectedTypeOfTimeValue = value;
                this.OnPropertyChanged("SelectedTypeOfTimeValue");
            }
        }

        /// <summary>
        /// Reset IataLocation objects when deserialized.
        /// </summary>
        /// <param name="context">StreamingContext context.</param>
        [System.Runtime.Serialization.OnDeserialized]
        internal void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            // The locations are not serialized. They are rebuilt from the stored code and airport
            // flag. An empty code leaves the location null.
            if (!string.IsNullOrEmpty(this.From))
            {
                this.FromLocation = new IataLocation(this.From, this.fromLocationIsAirport ? LocationType.Airport : LocationType.City);
            }

            if (!string.IsNullOrEmpty(this.To))
            {
                this.ToLocation = new IataLocation(this.To, this.toLocationIsAirport ? LocationType.Airport : LocationType.City);
            }
        }

        /// <summary>
        /// Used to notify modifiers changes.
        /// </summary>
        public void NotifyModifiersChanges()
        {
            // Callers that change a modifier object in place use this, because those edits raise
            // no notice on this leg.
            this.OnPropertyChanged("AirAvailabilityModifiers");
            this.OnPropertyChanged("AirPricingModifiers");
        }

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void OnPropertyChanged(string propertyName)
        {
            // The event field is not serialized, so it is null after deserialization until
            // listeners subscribe again.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void SetRoutingModifiers()
        {
            // A null value changes nothing and raises no notice.
            if (this.directFlightsOnly != null)
            {
                if (this.directFlightsOnly.Equals("Y") || this.directFlightsOnly.Equals("D"))
                {
                    // With a direct-only value, the six flags are forced into the direct pattern:
                    // both direct flags on, the rest off, and via locations cleared. They are
                    // written only if they are not already in that pattern.
                    if (!this.AirAvailabilityModifiers.NoneStopDirectOnly ||
                        !this.AirAvailabilityModifiers.StopDirectOnly ||
                        this.AirAvailabilityModifiers.Online ||
                        this.airAvailabilityModifiers.Interline ||
                        this.airAvailabilityModifiers.Single ||
                        this.airAvailabilityModifiers.Double)
                    {
                        this.AirAvailabilityModifiers.NoneStopDirectOnly = true;
                        this.AirAvailabilityModifiers.StopDirectOnly = true;
                        this.AirAvailabilityModifiers.Online = false;
                        this.AirAvailabilityModifiers.Interline = false;
                        this.AirAvailabilityModifiers.Single = false;
                        this.AirAvailabilityModifiers.SingleViaLocation = string.Empty;
                        this.AirAvailabilityModifiers.Double = false;
                        this.AirAvailabilityModifiers.DoubleViaLocation = string.Empty;
                    }
                }
                else
                {
                    // Otherwise, only the exact direct pattern is opened up, with all six flags on
                    // and via locations cleared. Any other mix the user set is left alone.
                    if (this.AirAvailabilityModifiers.NoneStopDirectOnly &&
                        this.airAvailabilityModifiers.StopDirectOnly &&
                        !this.AirAvailabilityModifiers.Online &&
                        !this.airAvailabilityModifiers.Interline &&
                        !this.airAvailabilityModifiers.Single &&
                        !this.airAvailabilityModifiers.Double)
                    {
                        this.AirAvailabilityModifiers.NoneStopDirectOnly = true;
                        this.AirAvailabilityModifiers.StopDirectOnly = true;
                        this.AirAvailabilityModifiers.Online = true;
                        this.AirAvailabilityModifiers.Interline = true;
                        this.AirAvailabilityModifiers.Single = true;
                        this.AirAvailabilityModifiers.SingleViaLocation = string.Empty;
                        this.AirAvailabilityModifiers.Double = true;
                        this.AirAvailabilityModifiers.DoubleViaLocation = string.Empty;
                    }
                }

                // This is raised for any non-null value, even when no flag changed.
                this.OnPropertyChanged("AirAvailabilityModifiers");
            }
        }

        /// <summary>
        /// Uses the time of the day string to update DepartureDate with Date + Hours
        /// Keeps the DateTime of DepartureDate with ANY.
        /// </summary>
        /// <param name="time">The time.</param>
        /// <returns>
        /// a DateTime.
        /// </returns>
        private DateTime GetDepartureDateWithDateTimeUpdated(string time)
        {
            // Only an all-digit four-character entry such as "0700" moves the time. "ANY", "MORN"
            // and "1A"-style entries fail the parse, so the current hour and minute are kept.
            int hour = this.departureDate.Hour;
            int minute = this.departureDate.Minute;
            int validateNumericValue = 0;
            if (int.TryParse(time, out validateNumericValue))
            {
                if (time.Length == 4)
                {
                    var timeInt = int.Parse(time.Substring(0, 2), System.Globalization.CultureInfo.InvariantCulture);
                    // The minutes are taken only when the hour differs. From 14:30, "1400" keeps
                    // 14:30, while "1500" gives 15:00. Seconds are always kept.
                    if (hour != timeInt)
                    {
                        hour = timeInt;
                        minute = int.Parse(time.Substring(2, 2), System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
            }
            
            // The result goes through the DepartureDate setter at the call site, so the two-day
            // rule can still push it a year ahead.
            return new DateTime(this.DepartureDate.Year, this.departureDate.Month, this.departureDate.Day, hour, minute, this.DepartureDate.Second);
        }

        /// <summary>
        /// Gets the default time of day.
        /// </summary>
        /// <returns>An ObservableCollection of default time of days.</returns>
        private ObservableCollection<string> GetDefaultTimeOfDay()
        {
            // The order matters. "ANY" is first and becomes the default. Only the four-digit
            // entries move the departure time, and "0000" sets hour 0.
            return new ObservableCollection<string>() 
            {
                "ANY",
                "MORN",
                "NOON",
                "EVE",
                "0100",
                "0200",
                "0300",
                "0400",
                "0500",
                "0600",
                "0700",
                "0800",
                "0900",
                "1000", 
                "1100",
                "1200",
                "1300",
                "1400",
                "1500",
                "1600",
                "1700",
                "1800",
                "1900", 
                "2000",
                "2100",
                "2200",
                "2300", 
                "0000",
                "1A",
                "2A",
                "3A",
                "4A",
                "5A",
                "6A",
                "7A",
                "8A",
                "9A",
                "10A",
                "11A",
                "12A",
                "1P",
                "2P",
                "3P",
                "4P",
                "5P",
                "6P",
                "7P",
                "8P",
                "9P", 
                "10P",
                "11P",
                "12P"
            };
        }

        /// <summary>
        /// Gets the default type of time.
        /// </summary>
        /// <returns>An ObservableCollection of default type of time.</returns>
        private ObservableCollection<string> GetDefaultTypeOfTime()
        {
            // The first entry is the default for SelectedTypeOfTimeValue.
            return new ObservableCollection<string>() 
            {
                "DEP. AFTER",
                "ARRIV. BEFORE"
            };
        }
    }
}
