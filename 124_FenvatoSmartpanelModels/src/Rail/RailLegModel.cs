/*
 * Holds one rail journey leg for a booking panel, layered over an air leg so that rail choices are
 * also written into the inherited air fields and availability modifiers. Carrier descriptions and
 * codes come from configuration for the current booking file, and picking a carrier retags every
 * chosen and candidate station with its vendor code. Picking a station fills the rail code and a
 * three-character location, and can pick a carrier when none is set. A leg is either built with
 * defaults in the constructor or filled from booking segments by Initialize, which turns off the
 * date shifting that defaults rely on. Each setter raises PropertyChanged so bound views refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpanel.Interfaces.Models.Rail;
using Fenvato.Smartpanel.Models.Air;
using Fenvato.Smartpanel.Models.Properties;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Enterprise.Models;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.TravelData;
using Fenvato.TravelData.ContentBroker.Helpers;
using Fenvato.TravelData.ContentBroker.Models.Rail;

namespace Fenvato.Smartpanel.Models.Rail
{
    [Serializable]
    public class RailLegModel : AirLegModel, IRailLegModel, IEquatable<RailLegModel>
    {
        #region Constants

        /// <summary>
        /// Product key passed to each configuration lookup for carriers, carrier details and vendor
        /// settings.
        /// </summary>
        private const string RailProductKey = "NONHOSTCONTENTRAIL";

        #endregion

        #region Private Variables

        /// <summary>
        /// Full station codes with spaces removed for departure and arrival; the inherited From and
        /// To keep only their last three characters.
        /// </summary>
        private string fromRail;

        private string toRail;

        private string viaFromRail;

        private string viaToRail;

        private string selectedRailCarrier;

        private string selectedRailClassOfService;

        private string selectedTypeOfTimeValue;

        private string directFlightsOnlyRail;

        private IRailStationModel arrivalStation;

        private IRailStationModel departureStation;

        private IRailStationModel viaFromStation;

        private IRailStationModel viaToStation;

        private IRailModifiersModel railModifiersModel;

        /// <summary>
        /// Display list of carriers; after SetCarriersLists its first entry is a header label, not
        /// a carrier.
        /// </summary>
        private List<string> railCarriersList;

        private List<string> railClassOfServiceList;

        /// <summary>
        /// Code and description pairs that map a carrier display name to its vendor code and back.
        /// </summary>
        private List<CarrierDetails> carrierDataDetails;

        private ObservableCollection<string> typeOfTime;

        private HashSet<IRailStationModel> departureStations;

        private HashSet<IRailStationModel> arrivalStations;

        private HashSet<IRailStationModel> viaFromStations;

        private HashSet<IRailStationModel> viaToStations;

        /// <summary>
        /// Booking file read once at construction and reused by every configuration lookup.
        /// </summary>
        private BookingFile currentBookingFile;

        private bool multiVendor;

        private DateTime departureDate;

        #endregion

        #region Constructor

        /// <summary>
        /// Order matters here: carrier lists must exist before SelectedRailCarrier is set, because
        /// its setter looks up CarrierDataDetails and the default is the first list entry, and
        /// MultiVendor must be set first because it picks the header label. RailModifiersModel is
        /// created after the carrier, which works because UpdateAllRailStations skips a null
        /// modifiers model and stations are still null.
        /// </summary>
        public RailLegModel()
        {
            RailClassOfServiceList = GetCabinList();
            currentBookingFile = PnrHelper.Instance.RetrieveCurrentBookingFileInfo();
            
            MultiVendor = false;
            SetCarriersLists();
            typeOfTime = InitializeTypeOfTime();
            // Setting the class of service also maps it to the inherited class of service through
            // a reverse resource lookup.
            SelectedRailClassOfService = Resources.SECOND;
            SelectedRailCarrier = RailCarriersList.First();
            RailModifiersModel = new RailModifiersModel();
            TimeOfDay = GetDefaultTimeOfDay();
            // Falls back to an empty string when the eight o'clock entry is missing.
            SelectedTimeOfDayValue = TimeOfDay.FirstOrDefault(x=> x.Equals("0800")) ?? string.Empty;
            // Goes through the shifting setter; today is not before today, so the value is kept as
            // is.
            DepartureDate = DateTime.Now;
        }

        #endregion

        #region Events

        /// <summary>
        /// Marked non-serialized so that event subscribers are not pulled into serialization of the
        /// model.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties
        /// <summary>
        /// Set only by the segment-based Initialize; it disables the year shifting in
        /// DepartureDate.
        /// </summary>
        public bool IsFromRailBooking { get; private set; }

        /// <summary>
        /// Hides the base property but writes the adjusted value back to it, so both stay in step.
        /// </summary>
        public new DateTime DepartureDate
        {
            get => departureDate;
            set
            {
                departureDate = value;
                // For new searches, past dates are moved forward; booked segments keep their dates
                // unchanged.
                if (!IsFromRailBooking)
                {
                    if (value.Year < DateTime.Now.Year)
                    {
                        // First the year is lifted to the current year, so a date from two years
                        // back on a day not yet reached this year lands on that day this year.
                        departureDate = value.AddYears(DateTime.Now.Year - value.Year);
                    }
                }

                // If the date is still before today, it moves to the same day next year; the
                // offset is computed from the year after the first step, so the added amount is
                // one year.
                this.departureDate = IsFromRailBooking || !(departureDate.Date < DateTime.Now.Date)
                    ? departureDate
                    : departureDate.AddYears(DateTime.Now.Year - departureDate.Year + 1);
                
                base.DepartureDate = departureDate;
                OnPropertyChanged("DepartureDate");
            }
        }

        public string FromRail
        {
            get => fromRail;

            set
            {
                fromRail = value;
                OnPropertyChanged("FromRail");
            }
        }

        public string ToRail
        {
            get => toRail;

            set
            {
                toRail = value;
                OnPropertyChanged("ToRail");
            }
        }

        public string ViaFromRail
        {
            get => viaFromRail;

            set
            {
                viaFromRail = value;
                OnPropertyChanged("ViaFromRail");
            }
        }

        public string ViaToRail
        {
            get => viaToRail;

            set
            {
                viaToRail = value;
                OnPropertyChanged("ViaToRail");
            }
        }

        public string SelectedTypeOfTimeValue
        {
            // Falls back to the first type of time, the departure entry, when nothing has been
            // chosen.
            get => selectedTypeOfTimeValue ?? TypeOfTime.First();
            set
            {
                selectedTypeOfTimeValue = value;
                base.SelectedTypeOfTimeValue = value;
                OnPropertyChanged("SelectedTypeOfTimeValue");
            }
        }

        public string SelectedRailCarrier
        {
            get => selectedRailCarrier;

            // The carrier is stored as its display description; the matching vendor code becomes
            // the include or exclude filter on availability and is pushed to every station.
            set
            {
                selectedRailCarrier = value;
                // An unknown or header description yields an empty code, which clears the filter.
                AirAvailabilityModifiers.CarrierIncludeExclude = GetRailVendorCode(selectedRailCarrier);
                UpdateAllRailStations();
                OnPropertyChanged("SelectedRailCarrier");
            }
        }

        public string SelectedRailClassOfService
        {
            get => selectedRailClassOfService;

            set
            {
                selectedRailClassOfService = value;
                SelectedClassServiceValue = GetClassOfService(value);
                OnPropertyChanged("SelectedRailClassOfService");
            }
        }

        public string SelectedRailCarrierCode => GetRailVendorCode(SelectedRailCarrier);

        /// <summary>
        /// Maps the vendor code through GetRealCarrierCode, used for station lookups and station
        /// vendor codes.
        /// </summary>
        public string SelectedRailRealCarrierCode => GetRealCarrierCode(SelectedRailCarrierCode);

        public string DirectFlightsOnlyRail
        {
            get => directFlightsOnlyRail;

            // Mirrors the value into the inherited direct-only flag, then keeps the connection
            // modifiers consistent with it.
            set
            {
                directFlightsOnlyRail = value;
                DirectFlightsOnly = value;

                // Empty or N (any case) always turns the connection limit off.
                if (string.IsNullOrEmpty(value) || value.Equals("N", StringComparison.InvariantCultureIgnoreCase))
                {
                    RailModifiersModel.IsConnectionsSelected = false;
                }
                else 
                {
                    // Any other value that is not Y clears a limit of zero connections, which only
                    // Y should impose.
                    if (RailModifiersModel != null && !string.IsNullOrEmpty(value) &&
                        !value.Equals("Y", StringComparison.OrdinalIgnoreCase) &&
                        RailModifiersModel.IsConnectionsSelected &&
                        RailModifiersModel.MaximunConnectionsCode == ConnectionType.CeroConnections)
                    {
                        RailModifiersModel.IsConnectionsSelected = false;
                    }

                    // Y forces the connection limit on with zero connections.
                    if (RailModifiersModel != null && !string.IsNullOrEmpty(value) &&
                        value.Equals("Y", StringComparison.OrdinalIgnoreCase))
                    {
                        RailModifiersModel.IsConnectionsSelected = true;
                        RailModifiersModel.MaximunConnectionsCode = ConnectionType.CeroConnections;
                    }
                }

                OnPropertyChanged("DirectFlightsOnlyRail");
            }
        }
        public JourneyType Direction { get; set; }

        /// <summary>
        /// Setting a station fills FromRail and From, and may choose a carrier; null clears both
        /// codes.
        /// </summary>
        public IRailStationModel DepartureStation
        {
            get => departureStation;

            set
            {
                departureStation = value;
                if (value != null)
                {
                    // Spaces are removed before taking the tail, so a code like "AB CDE" gives
                    // FromRail "ABCDE" and From "CDE"; codes need at least three characters here.
                    FromRail = DepartureStation.StationCode.Replace(" ", string.Empty);
                    From = FromRail.Substring(FromRail.Length - 3);
                    // Only has an effect while no carrier code is selected, for example when the
                    // header entry is selected.
                    UpdateSelectedCarrier();
                }
                else
                {
                    From = string.Empty;
                    FromRail = string.Empty;
                }

                OnPropertyChanged("DepartureStation");
            }
        }

        /// <summary>
        /// Same handling as DepartureStation, filling ToRail and To.
        /// </summary>
        public IRailStationModel ArrivalStation
        {
            get => arrivalStation;

            set
            {
                arrivalStation = value;
                if (value != null)
                {
                    ToRail = ArrivalStation.StationCode.Replace(" ", string.Empty);
                    To = ToRail.Substring(ToRail.Length - 3);
                    UpdateSelectedCarrier();
                }
                else
                {
                    ToRail = string.Empty;
                    To = string.Empty;
                }

                OnPropertyChanged("ArrivalStation");
            }
        }

        /// <summary>
        /// Unlike departure and arrival, the via code keeps its spaces; its last three characters
        /// become the single via location and the station is also recorded in the rail modifiers.
        /// </summary>
        public IRailStationModel ViaFromStation
        {
            get => viaFromStation;

            set
            {
                viaFromStation = value;
                if (value != null)
                {
                    ViaFromRail = viaFromStation.StationCode;
                    UpdateSelectedCarrier();
                    // The via code must have at least three characters, and RailModifiersModel
                    // must already exist.
                    AirAvailabilityModifiers.SingleViaLocation = ViaFromRail.Substring(ViaFromRail.Length - 3);
                    RailModifiersModel.SingleVia = viaFromStation;
                    RailModifiersModel.IsSingleVia = true;
                }
                else
                {
                    ViaFromRail = string.Empty;
                    AirAvailabilityModifiers.SingleViaLocation = string.Empty;
                    RailModifiersModel.SingleVia = null;
                    RailModifiersModel.IsSingleVia = false;
                }

                OnPropertyChanged("ViaFromStation");
            }
        }

        /// <summary>
        /// Second via point, written to the double via location and modifiers in the same way as
        /// ViaFromStation.
        /// </summary>
        public IRailStationModel ViaToStation
        {
            get => viaToStation;

            set
            {
                viaToStation = value;
                if (value != null)
                {
                    ViaToRail = viaToStation.StationCode;
                    UpdateSelectedCarrier();
                    AirAvailabilityModifiers.DoubleViaLocation = ViaToRail.Substring(ViaToRail.Length - 3);
                    RailModifiersModel.DoubleVia = viaToStation;
                    RailModifiersModel.IsDoubleVia = true;
                }
                else
                {
                    ViaToRail = string.Empty;
                    AirAvailabilityModifiers.DoubleViaLocation = string.Empty;
                    RailModifiersModel.DoubleVia = null;
                    RailModifiersModel.IsDoubleVia = false;
                }

                OnPropertyChanged("ViaToStation");
            }
        }

        public List<string> RailCarriersList
        {
            get => railCarriersList;
            set
            {
                railCarriersList = value;
                OnPropertyChanged("RailCarriersList");
            }
        }

        public List<string> RailClassOfServiceList
        {
            get => railClassOfServiceList;
            set
            {
                railClassOfServiceList = value;
                OnPropertyChanged("RailClassOfServiceList");
            }
        }

        public List<CarrierDetails> CarrierDataDetails
        {
            get => carrierDataDetails;

            set
            {
                carrierDataDetails = value;
                OnPropertyChanged("CarrierDataDetails");
            }
        }

        /// <summary>
        /// Distinct real carrier codes of all configured carriers, so codes mapped to the same real
        /// code appear once; null when no details are loaded.
        /// </summary>
        public List<string> CarrierDataCodes
        {
            get
            {
                return CarrierDataDetails?.Select(c => GetRealCarrierCode(c.Code)).Distinct().ToList();
            }
        }

        public ObservableCollection<string> TypeOfTime
        {
            get => typeOfTime;

            set => typeOfTime = value;
        }

        public IRailModifiersModel RailModifiersModel
        {
            get => railModifiersModel;

            set
            {
                railModifiersModel = value;
                OnPropertyChanged("RailModifiersModel");
            }
        }

        /// <summary>
        /// Candidate station sets; they are retagged with the vendor code whenever the carrier
        /// changes.
        /// </summary>
        public HashSet<IRailStationModel> DepartureStations
        {
            get => departureStations;

            set
            {
                departureStations = value;
                OnPropertyChanged("DepartureStations");
            }
        }

        public HashSet<IRailStationModel> ArrivalStations
        {
            get => arrivalStations;

            set
            {
                arrivalStations = value;
                OnPropertyChanged("ArrivalStations");
            }
        }

        public HashSet<IRailStationModel> ViaFromStations
        {
            get => viaFromStations;

            set
            {
                viaFromStations = value;
                OnPropertyChanged("ViaFromStations");
            }
        }

        public HashSet<IRailStationModel> ViaToStations
        {
            get => viaToStations;

            set
            {
                viaToStations = value;
                OnPropertyChanged("ViaToStations");
            }
        }

        public bool MultiVendor
        {
            get => multiVendor;

            set => multiVendor = value;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Reloads carriers for the current PCC and booking file, and when any exist puts a header
        /// label at index 0, which reads "all carriers" when MultiVendor is set and the default
        /// label otherwise.
        /// </summary>
        public void SetCarriersLists()
        {
            RailCarriersList = GetRailCarrierList();
            CarrierDataDetails = ContentConfigurationHelper.GetRailCarriersDetails(RailProductKey, currentBookingFile);
            if (RailCarriersList.Any())
                RailCarriersList.Insert(0, MultiVendor ? Resources.ALL_CARRIERS_DESCRIPTION :  Resources.DEFAULT_CARRIER_DESCRIPTION);
        }

        /// <summary>
        /// Resets the class of service to the first cabin in the list and copies the carrier
        /// description from another rail leg.
        /// </summary>
        public void Initialize(IRailLegModel selectedLeg)
        {
            SelectedRailClassOfService = RailClassOfServiceList.First();
            SelectedRailCarrier = selectedLeg.SelectedRailCarrier;
        }

        /// <summary>
        /// Copies origin, destination and date from an air leg; the date still passes through the
        /// shifting rule.
        /// </summary>
        public void Initialize(IAirLegModel currentAirLeg)
        {
            From = currentAirLeg.From;
            To = currentAirLeg.To;
            DepartureDate = currentAirLeg.DepartureDate;
        }

        /// <summary>
        /// Fills the leg from booked segments: the first segment supplies carrier, origin,
        /// direction, segment number, date, time and cabin, and the last supplies the destination.
        /// </summary>
        public void Initialize(List<OtherSegment> currentLegsInSegment)
        {
            // Must be set before DepartureDate so a booked date is not moved forward.
            IsFromRailBooking = true;
            var bk = PnrHelper.Instance.RetrieveCurrentBookingFileInfo();
            string vendorCode = RailHelper.Instance.GetRailVendorCode(bk, currentLegsInSegment.First());
            // Matches the booked vendor code against carrier details case-insensitively and falls
            // back to the first configured carrier; CarrierDataDetails must not be empty.
            SelectedRailCarrier = CarrierDataDetails.Any(c => c.Code.Equals(vendorCode, StringComparison.InvariantCultureIgnoreCase)) ? CarrierDataDetails.First(c => c.Code.Equals(vendorCode, StringComparison.InvariantCultureIgnoreCase)).Description : CarrierDataDetails.First().Description;
            string departureCode = RailHelper.Instance.GetDepartureRailStationCode(bk, currentLegsInSegment.First());
            string arrivalCode = RailHelper.Instance.GetArrivalRailStationCode(bk, currentLegsInSegment.Last());
            string direction = RailHelper.Instance.GetSegmentDirection(currentLegsInSegment.First());
            // The segment number text must parse as an integer or this throws.
            SegmentNumber = int.Parse(RailHelper.Instance.GetTurSegmentNumber(currentLegsInSegment.First(), "SegNum"));
            DepartureDate = RailHelper.Instance.GetRailSegmentDepartureDateTime(currentLegsInSegment.First());
            // Station lookups use the real carrier code of the carrier chosen above, so the
            // carrier must be set first; a station that is not found leaves that end unset.
            RailStation departureStation = RailStationsHelper.Instance.GetStationsByUCode(departureCode, SelectedRailRealCarrierCode).FirstOrDefault();
            if (departureStation != null)
            {
                DepartureStation = new RailStationModel(departureStation, SelectedRailRealCarrierCode);
            }
            RailStation arrivalStation = RailStationsHelper.Instance.GetStationsByUCode(arrivalCode, SelectedRailRealCarrierCode).FirstOrDefault();
            if (arrivalStation != null)
            {
                ArrivalStation = new RailStationModel(arrivalStation, SelectedRailRealCarrierCode);
            }
            // Direction codes S or O mean a single journey; every other code is treated as
            // inbound.
            Direction = direction.Equals("S") || direction.Equals("O") ? JourneyType.Single : JourneyType.Inbound;
            // Picks the first time entry that starts with the two-digit departure hour, so 14:35
            // gives "1400" and 10:05 gives "1000" ahead of "10A".
            SelectedTimeOfDayValue = TimeOfDay.First(t => t.StartsWith(DepartureDate.ToString("HH", CultureInfo.InvariantCulture)));
            SelectedRailClassOfService = RailHelper.Instance.GetRailCabinClass(bk, currentLegsInSegment.First());
            // Y makes the leg direct-only and sets the connection limit to zero.
            DirectFlightsOnlyRail = "Y";

           
        }
        public override bool Equals(object obj)
        {
            return Equals(obj as RailLegModel);
        }

        /// <summary>
        /// Equality compares the departure day rather than the time, the rail codes and selections,
        /// and stations by code, treating two null stations as equal.
        /// </summary>
        public bool Equals(RailLegModel other)
        {
            bool areEqual = false;
            if (other != null)
            {
                areEqual = (DepartureDate == other.DepartureDate || DepartureDate.Date == other.DepartureDate.Date) &&
                FromRail == other.FromRail &&
                ToRail == other.ToRail &&
                ViaFromRail == other.ViaFromRail &&
                ViaToRail == other.ViaToRail &&
                SelectedTypeOfTimeValue == other.SelectedTypeOfTimeValue &&
                SelectedTimeOfDayValue == other.SelectedTimeOfDayValue &&
                SelectedRailCarrier == other.SelectedRailCarrier &&
                SelectedRailClassOfService == other.selectedRailClassOfService &&
                SelectedRailCarrierCode == other.SelectedRailCarrierCode &&
                DirectFlightsOnlyRail == other.DirectFlightsOnlyRail &&
                Direction == other.Direction &&
                (DepartureStation != null && other.DepartureStation != null ? DepartureStation.Code == other.DepartureStation.Code : DepartureStation == null && other.DepartureStation == null) &&
                (ArrivalStation != null && other.ArrivalStation != null ? ArrivalStation.Code == other.ArrivalStation.Code : ArrivalStation == null && other.ArrivalStation == null) &&
                (ViaFromStation != null && other.ViaFromStation != null ? ViaFromStation.Code == other.ViaFromStation.Code : ViaFromStation == null && other.ViaFromStation == null) &&
                (ViaToStation != null && other.ViaToStation != null ? ViaToStation.Code == other.ViaToStation.Code : ViaToStation == null && other.ViaToStation == null);
            }
            return areEqual;
        }

        /// <summary>
        /// Combines the date part and each non-blank value with XOR; blank strings and null
        /// stations add zero.
        /// </summary>
        public override int GetHashCode()
        {
            return DepartureDate.Date.GetHashCode() ^
                (!string.IsNullOrWhiteSpace(FromRail) ? FromRail.GetHashCode() : 0) ^
                (!string.IsNullOrWhiteSpace(ToRail) ? ToRail.GetHashCode() : 0) ^
                (!string.IsNullOrWhiteSpace(ViaFromRail) ? ViaFromRail.GetHashCode() : 0) ^
                (!string.IsNullOrWhiteSpace(ViaToRail) ? ViaToRail.GetHashCode() : 0) ^
                (!string.IsNullOrWhiteSpace(SelectedTypeOfTimeValue) ? SelectedTypeOfTimeValue.GetHashCode() : 0) ^
                (!string.IsNullOrWhiteSpace(SelectedTimeOfDayValue) ? SelectedTimeOfDayValue.GetHashCode() : 0) ^
                (!string.IsNullOrWhiteSpace(SelectedRailCarrier) ? SelectedRailCarrier.GetHashCode() : 0) ^
                (!string.IsNullOrWhiteSpace(SelectedRailClassOfService) ? SelectedRailClassOfService.GetHashCode() : 0) ^
                (!string.IsNullOrWhiteSpace(SelectedRailCarrierCode) ? SelectedRailCarrierCode.GetHashCode() : 0) ^
                (!string.IsNullOrWhiteSpace(DirectFlightsOnlyRail) ? DirectFlightsOnlyRail.GetHashCode() : 0) ^
                (DepartureStation != null ? DepartureStation.GetHashCode() : 0) ^
                (ArrivalStation != null ? ArrivalStation.GetHashCode() : 0) ^
                (ViaFromStation != null ? ViaFromStation.GetHashCode() : 0) ^
                (ViaToStation != null ? ViaToStation.GetHashCode() : 0);
        }

        /// <summary>
        /// Reads the current PCC from the host connection and returns the configured vendor
        /// settings for the given carrier.
        /// </summary>
        public Dictionary<string, string> GetVendorSettings(string selectedRailCarrier)
        {
            var currentPcc = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc;
            return GallaDorConfiguration.GetVendorSettings(RailProductKey, currentBookingFile, currentPcc, selectedRailCarrier);
        }
        
        public List<string> GetRailCarrierList()
        {
            var currentPcc = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc;
            return ContentConfigurationHelper.GetRailCarriers(RailProductKey, currentBookingFile, currentPcc);
        }
        
        /// <summary>
        /// Codes BS and NS, in any case, map to BN; any other code, including null, is returned
        /// unchanged.
        /// </summary>
        public string GetRealCarrierCode(string carrierCode)
        {
            string realCarrierCode = carrierCode;
            var originalCodes = new[] { "BS", "NS" };
            const string replaceCode = "BN";
            if (originalCodes.Any(cc => cc.Equals(carrierCode, StringComparison.InvariantCultureIgnoreCase)))
            {
                realCarrierCode = replaceCode;
            }

            return realCarrierCode;
        }

        #endregion

        #region Private Methods

        private ObservableCollection<string> InitializeTypeOfTime()
        {
            return new ObservableCollection<string>  { Resources.DEPARTURE, Resources.ARRIVAL };
        }

        /// <summary>
        /// One display name per RailClassOfService member in enum order, taken from resources by
        /// the member's name.
        /// </summary>
        private List<string> GetCabinList()
        {
            List<string> cabinList = new List<string>();

            foreach (string classOfServiceName in Enum.GetNames(typeof(RailClassOfService)).ToList())
            {
                var displayClassOfServiceName = Resources.ResourceManager.GetString(classOfServiceName);
                cabinList.Add(displayClassOfServiceName);
            }

            return cabinList;
        }

        /// <summary>
        /// Turns a display name back into its enum key, then maps BUSINESS, FIRST and SECOND to
        /// Business, First and Economy; other members give Unknown. For example the SECOND resource
        /// text resolves to the key SECOND and yields Economy.
        /// </summary>
        private ClassOfService GetClassOfService(string currentRailClassOfService)
        {
            ClassOfService cabinClass;
            string key = GetClassOfServiceKeyByValue(currentRailClassOfService);
            // Enum.Parse throws when the key is not a member name, so the input must be a known
            // display text or member name.
            switch ((RailClassOfService)Enum.Parse(typeof(RailClassOfService), key))
            {
                case RailClassOfService.BUSINESS:
                    cabinClass = ClassOfService.Business;
                    break;
                case RailClassOfService.FIRST:
                    cabinClass = ClassOfService.First;
                    break;
                case RailClassOfService.SECOND:
                    cabinClass = ClassOfService.Economy;
                    break;
                default:
                    cabinClass = ClassOfService.Unknown;
                    break;
            }

            return cabinClass;
        }

        /// <summary>
        /// Finds the first carrier whose description matches case-insensitively and returns its
        /// code, or an empty string when the description is empty or unknown.
        /// </summary>
        private string GetRailVendorCode(string railVendorDescription)
        {
            string railVendorCode = string.Empty;
            if (!string.IsNullOrEmpty(railVendorDescription) &&
                CarrierDataDetails.Any(x => x.Description.Equals(railVendorDescription, StringComparison.InvariantCultureIgnoreCase)))
            {
                railVendorCode = CarrierDataDetails.First(x => x.Description.Equals(railVendorDescription, StringComparison.InvariantCultureIgnoreCase)).Code;
            }

            return railVendorCode;
        }

        /// <summary>
        /// Time-of-day choices in both 24-hour and hour-with-suffix forms; Initialize relies on the
        /// 24-hour entries coming first.
        /// </summary>
        private ObservableCollection<string> GetDefaultTimeOfDay()
        {
            return new ObservableCollection<string>
            {
            "0000", "0100", "0200", "0300", "0400", "0500", "0600", "0700", "0800", "0900", "1000", "1100",
            "1200", "1300", "1400", "1500", "1600", "1700", "1800", "1900", "2000", "2100", "2200", "2300",
            "0A", "1A", "2A", "3A", "4A", "5A", "6A", "7A", "8A", "9A", "10A", "11A",
            "12A", "1P", "2P", "3P", "4P", "5P", "6P", "7P", "8P", "9P", "10P", "11P", "12P"};
        }

        private void UpdateRailStationsCarrier(HashSet<IRailStationModel> stations)
        {
            // Copies the set to a list before iterating; a null set is skipped.
            stations?.ToList().ForEach(st => { UpdateRailStationCarrier(st); });
        }

        private void UpdateRailStationCarrier(IRailStationModel station)
        {
            if (station != null)
            {
                // Stations always get the real code, so a BS or NS carrier tags them with BN.
                station.VendorCode = GetRealCarrierCode(SelectedRailCarrierCode);
            }
        }

        /// <summary>
        /// Retags the four chosen stations, the via stations held in the modifiers and all
        /// candidate sets, raising change notices for the chosen four so their displays refresh.
        /// </summary>
        private void UpdateAllRailStations()
        {
            UpdateRailStationCarrier(DepartureStation);
            OnPropertyChanged("DepartureStation");
            UpdateRailStationCarrier(ArrivalStation);
            OnPropertyChanged("ArrivalStation");
            UpdateRailStationCarrier(ViaFromStation);
            OnPropertyChanged("ViaFromStation");
            UpdateRailStationCarrier(ViaToStation);
            OnPropertyChanged("ViaToStation");
            
            if (RailModifiersModel != null)
            {
                UpdateRailStationCarrier(RailModifiersModel.SingleVia);
                UpdateRailStationCarrier(RailModifiersModel.DoubleVia);
            }

            UpdateRailStationsCarrier(DepartureStations);
            UpdateRailStationsCarrier(ArrivalStations);
            UpdateRailStationsCarrier(ViaFromStations);
            UpdateRailStationsCarrier(ViaToStations);
        }

        /// <summary>
        /// Only acts when no carrier code is selected: the first chosen station that is not
        /// multi-vendor supplies a vendor code, which then selects the carrier.
        /// </summary>
        private void UpdateSelectedCarrier()
        {
            if (string.IsNullOrEmpty(SelectedRailCarrierCode))
            {
                string vendorCode = string.Empty;
                var singleOrigin = new List<IRailStationModel>() { DepartureStation, ArrivalStation, ViaFromStation, ViaToStation }.FirstOrDefault(st => st != null && !st.IsMultiVendor);

                if (singleOrigin != null)
                {
                    vendorCode = singleOrigin.GetFirstVendorCode();
                }

                // A real code of BN is turned back into BS so it matches a configured carrier
                // code.
                if (vendorCode.Equals("BN", StringComparison.InvariantCultureIgnoreCase))
                {
                    vendorCode = "BS";
                }

                // Selecting the carrier reruns UpdateAllRailStations; with no usable station the
                // first list entry, the header, is selected again. The vendor code must exist in
                // CarrierDataDetails or First throws.
                SelectedRailCarrier = !string.IsNullOrEmpty(vendorCode) ? CarrierDataDetails.First(c => c.Code.Equals(vendorCode, StringComparison.InvariantCultureIgnoreCase)).Description : RailCarriersList.First();
            }
        }

        /// <summary>
        /// Searches the resource set for the configured language, or the thread culture when none
        /// is set, for the first entry whose value equals the text, and returns its key; when
        /// nothing matches the text itself is returned.
        /// </summary>
        private string GetClassOfServiceKeyByValue( string classOfService)
        {
            string key = string.Empty;
            var lang = global::Fenvato.Smartpoint.Properties.Settings.Default.Language;
            string language = string.IsNullOrEmpty(lang) ? Thread.CurrentThread.CurrentCulture.Name : lang;
            // Parent cultures are searched as well, but a resource set that is not already loaded
            // is not created.
            foreach (DictionaryEntry entry in Resources.ResourceManager.GetResourceSet(CultureInfo.CreateSpecificCulture(language), false, true))
            {
                if (entry.Value.Equals(classOfService))
                {
                    key = entry.Key.ToString();
                    break;
                }
            }

            if (string.IsNullOrEmpty(key))
            {
                return classOfService;
            }

            return key;
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
