/*
 * Supplies marker attributes and flag enums that carry no runtime behaviour, plain string models
 * for recent-trip requests and booking history, and segment view models that turn one named field
 * of an air, car or hotel segment into a single line of upper-case display text.
 * RecentTripProviderHelper finds IRecentTripProvider implementations while it is being
 * constructed, by composing the assemblies in a RecentTripProviders folder under the application
 * base directory. Callers then pick a provider by its ProviderCode metadata or take the first one
 * found. A provider builds the main and statistics view models and returns a booking's segments as
 * BaseSegmentModel instances. Each segment model's DecodeSectionCommand turns its parameter into a
 * section name and passes it to the subclass's DecodeSection, which writes DecodedSectionText and
 * so raises a change notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Input;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.RecentTripGateway.ViewModels;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;
using System.ComponentModel.DataAnnotations;
using Fenvato.RecentTripGateway.Properties;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using Fenvato.RecentTripGateway.Interfaces;
using System.IO;
using System.Reflection;
using Fenvato.RecentTripGateway.Models.BookingHistory;
using Fenvato.RecentTripGateway.Models.TravellerStatistics;
using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;
using Fenvato.RecentTripGateway.Annotations;

namespace Fenvato.RecentTripGateway.Annotations
{
    /// <summary>
    /// Bit flags for how a member is used implicitly. Default is 7, the union of Access (1), Assign
    /// (2) and InstantiatedWithFixedConstructorSignature (4), so
    /// InstantiatedNoFixedConstructorSignature (8) is not part of Default.
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        Default = 7,
        Access = 1,
        Assign = 2,
        InstantiatedWithFixedConstructorSignature = 4,
        InstantiatedNoFixedConstructorSignature = 8,
    }

    /// <summary>
    /// Itself and Default share the value 1. WithMembers is 3, the union of Itself (1) and Members
    /// (2).
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        Default = 1,
        Itself = 1,
        Members = 2,
        WithMembers = 3,
    }

    /// <summary>
    /// This attribute and those below have no members and no logic; they only leave metadata on the
    /// element they mark.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter, Inherited = true)]
    public sealed class InstantHandleAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method, Inherited = true)]
    public sealed class PureAttribute : Attribute
    {
    }

    // ASP.NET MVC attributes

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AspMvcAreaMasterLocationFormatAttribute : Attribute
    {
        /// <summary>
        /// The constructor discards format, so the string exists only among the attribute's
        /// recorded arguments; the same holds for the five location format attributes that follow,
        /// and AllowMultiple lets one assembly carry several of each.
        /// </summary>
        public AspMvcAreaMasterLocationFormatAttribute(string format) { }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AspMvcAreaPartialViewLocationFormatAttribute : Attribute
    {
        public AspMvcAreaPartialViewLocationFormatAttribute(string format) { }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AspMvcAreaViewLocationFormatAttribute : Attribute
    {
        public AspMvcAreaViewLocationFormatAttribute(string format) { }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AspMvcMasterLocationFormatAttribute : Attribute
    {
        public AspMvcMasterLocationFormatAttribute(string format) { }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AspMvcPartialViewLocationFormatAttribute : Attribute
    {
        public AspMvcPartialViewLocationFormatAttribute(string format) { }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AspMvcViewLocationFormatAttribute : Attribute
    {
        public AspMvcViewLocationFormatAttribute(string format) { }
    }

    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcMasterAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcModelTypeAttribute : Attribute { }

    /// <summary>
    /// Derives from PathReferenceAttribute rather than directly from Attribute, as
    /// AspMvcViewAttribute does further down.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcPartialViewAttribute : PathReferenceAttribute { }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class)]
    public sealed class AspMvcSupressViewErrorAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcDisplayTemplateAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcEditorTemplateAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcTemplateAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcViewAttribute : PathReferenceAttribute { }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class AspMvcActionSelectorAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Method, Inherited = true)]
    public sealed class RazorSectionAttribute : Attribute { }
}

namespace Fenvato.RecentTripGateway.Models
{
    /// <summary>
    /// Four string values shared by request models; TravellerStatisticsRequestModel inherits them
    /// and adds nothing.
    /// </summary>
    public class BaseRecentTripRequestModel
    {
        public string PCC { get; set; }
        public string MAR { get; set; }
        public string BAR { get; set; }
        public string PAR { get; set; }

    }
}
namespace Fenvato.RecentTripGateway.Models.BookingHistory
{
    /// <summary>
    /// Identifies one booking record for IRecentTripProvider.RetrievePNRSegments. The creation date
    /// is kept as a string, so nothing here parses or checks it.
    /// </summary>
    public class BasePNRSegmentsRequestModel
    {
        public string RecordLocator { get; set; }
        public string PNRCreationDate { get; set; }
    }

    public class BasePNRSegmentModel
    {
    }
}
namespace Fenvato.RecentTripGateway.Models.BookingHistory
{
    /// <summary>
    /// Display attributes map seven properties to label strings in the Resources class by key;
    /// ActivityRef, DestinationCities and DestinationCountries have none, and every value, dates
    /// included, is held as a string.
    /// </summary>
    public class BaseBookingHistoryModel
    {
        public string ActivityRef { get; set; }
        public string DestinationCities { get; set; }
        public string DestinationCountries { get; set; }
        [Display(ResourceType = typeof(Resources), Name = "BaseBookingHistoryModel_LastActAgntID")]
        public string LastActAgentID { get; set; }
        [Display(ResourceType = typeof(Resources), Name = "BaseBookingHistoryModel_PNRCancelled")]
        public string PNRCancelled { get; set; }
        [Display(ResourceType = typeof(Resources), Name = "BaseBookingHistoryModel_PNRCreationDate")]
        public string PNRCreationDate { get; set; }
        [Display(ResourceType = typeof(Resources), Name = "BaseBookingHistoryModel_PNRTicketed")]
        public string PNRTicketed { get; set; }
        [Display(ResourceType = typeof(Resources), Name = "BaseBookingHistoryModel_RecordLocator")]
        public string RecordLocator { get; set; }
        [Display(ResourceType = typeof(Resources), Name = "BaseBookingHistoryModel_TransactionAgent")]
        public string TransactionAgent { get; set; }
        [Display(ResourceType = typeof(Resources), Name = "BaseBookingHistoryModel_TravelDate")]
        public string TravelDate { get; set; }
    }
}
namespace Fenvato.RecentTripGateway.Models.BookingHistory
{
    /// <summary>
    /// Wraps one booking segment for binding. Setting BookingSegment or DecodedSectionText raises
    /// PropertyChanged through ViewModelBase, and subclasses fill DecodedSectionText in
    /// DecodeSection.
    /// </summary>
    public abstract class BaseSegmentModel : ViewModelBase
    {
        private Segment bookingSegment;
        private RelayCommand decodeSectionCommand;
        private string decodedSectionText;

        public Segment BookingSegment
        {
            get
            {
                return this.bookingSegment;
            }
            set
            {
                this.bookingSegment = value;
                OnPropertyChanged("BookingSegment");
            }
        }

        public ICommand DecodeSectionCommand
        {
            // The command is built on the first read and the same instance is returned afterwards.
            // Its parameter becomes the section name through ToString, so the parameter must not
            // be null.
            get { return this.decodeSectionCommand ?? (this.decodeSectionCommand = new RelayCommand(a => this.DecodeSection(a.ToString()))); }
        }

        public string DecodedSectionText
        {
            get { return this.decodedSectionText; }
            set
            {
                this.decodedSectionText = value;
                OnPropertyChanged("DecodedSectionText");
            }
        }

        /// <summary>
        /// Subclasses match sectionName against fixed strings; a name they do not handle leaves
        /// DecodedSectionText unchanged.
        /// </summary>
        public abstract void DecodeSection(string sectionName);

        /// <summary>
        /// The text starts empty by assigning the field rather than the property, so no
        /// notification fires during construction. A null segment throws ArgumentNullException
        /// before anything is stored.
        /// </summary>
        protected BaseSegmentModel(Segment currentSegment)
        {
            this.decodedSectionText = String.Empty;
            if (currentSegment == null) { throw new ArgumentNullException("currentSegment"); }
            this.bookingSegment = currentSegment;
        }
    }
}
namespace Fenvato.RecentTripGateway.Models.BookingHistory
{
    /// <summary>
    /// Decodes air segment fields. Each result is a fixed upper-case label followed by the value,
    /// and names are upper-cased under the invariant culture, so the output does not change with
    /// the user's locale.
    /// </summary>
    public class AirSegmentModel : BaseSegmentModel
    {
        /// <summary>
        /// Holds the same object as BookingSegment, typed as AirSegment so that DecodeSection can
        /// read air-only members without a cast.
        /// </summary>
        public AirSegment currentAirSegment;

        public AirSegmentModel(AirSegment currentSegment)
            : base(currentSegment)
        {
            if (currentSegment != null)
            { 
                this.currentAirSegment = currentSegment;
            }
        }

        public override void DecodeSection(string sectionName)
        {
            switch (sectionName)
            {
                case "CarrierCode":
                    this.DecodedSectionText = "AIRLINE: " + this.currentAirSegment.Carrier.Name.ToUpper(CultureInfo.InvariantCulture);
                    break;
                case "FlightNumber":
                    // The "FlightNumber" section shows the elapsed time, not a flight number. For
                    // a 10:00 start and a 12:30 end, the difference is a TimeSpan of 2 hours 30
                    // minutes, which the extension method then formats.
                    this.DecodedSectionText = "ELAPSED FLYING TIME: " + (this.currentAirSegment.EndDateTime - this.currentAirSegment.StartDateTime).TOHHMMWithColonFormatString();
                    break;
                case "BookingClass":
                    this.DecodedSectionText = "CLASS: " + this.currentAirSegment.BookingClass.ToUpper(CultureInfo.InvariantCulture);
                    break;
                case "DepertureDate":
                    // ToString with no format uses the current culture's general date and time
                    // pattern, unlike the fixed "dd/MM/yyyy" used by the car and hotel models.
                    this.DecodedSectionText = "DEPERTURE DATE: " + this.currentAirSegment.StartDateTime.ToString();
                    break;
                case "From":
                    this.DecodedSectionText = "FROM: " + this.currentAirSegment.Origin.Name.ToUpper(CultureInfo.InvariantCulture) + ", " + this.currentAirSegment.Origin.CityName.ToUpper(CultureInfo.InvariantCulture);
                    break;
                case "To":
                    this.DecodedSectionText = "TO: " + this.currentAirSegment.Destination.Name.ToUpper(CultureInfo.InvariantCulture) + ", " + this.currentAirSegment.Destination.CityName.ToUpper(CultureInfo.InvariantCulture);
                    break;
                case "SegmentStatusCode":
                    this.DecodedSectionText = "STATUS CODE: " + this.currentAirSegment.SegmentStatusCode.ToUpper(CultureInfo.InvariantCulture);
                    break;
                case "NumberOfSeats":
                    this.DecodedSectionText = "NUMBER OF SEATS: " + this.currentAirSegment.NumberOfSeats;
                    break;
                case "Hours":
                    // "HH" is the 24-hour clock, so 14:05 displays as 14:05.
                    this.DecodedSectionText = "HOURS (DEPERTURE - ARRIVAL): " + this.currentAirSegment.StartDateTime.ToString("HH:mm") + " - "
                        + this.currentAirSegment.EndDateTime.ToString("HH:mm");
                    break;
                case "SegmentNumber":
                    this.DecodedSectionText = "SEGMENT NUMBER: " + this.currentAirSegment.SegmentNumber;
                    break;
            }
        }
    }
}
namespace Fenvato.RecentTripGateway.Models.BookingHistory
{
    /// <summary>
    /// Follows the same pattern as AirSegmentModel for car rental segments, but ToUpper here
    /// applies the current culture's casing rules.
    /// </summary>
    public class CarSegmentModel : BaseSegmentModel
    {
        private CarRentalSegment currentCarSegment;

        public CarSegmentModel(CarRentalSegment currentSegment)
            : base(currentSegment)
        {
            if (currentSegment != null)
            {
                this.currentCarSegment = currentSegment;
            }
        }

        public override void DecodeSection(string sectionName)
        {
            switch (sectionName)
            {
                case "VendorCode":
                    this.DecodedSectionText = "VENDOR: " + this.currentCarSegment.Vendor.Name.ToUpper();
                    break;
                case "SegmentStatus":
                    this.DecodedSectionText = "STATUS CODE: " + this.currentCarSegment.SegmentStatus;
                    break;
                case "CityCode":
                    // The city is read from the actual pick-up location.
                    this.DecodedSectionText = "CITY: " + this.currentCarSegment.ActualPickUpLocation.CityName.ToUpper();
                    break;
                case "CarType":
                    this.DecodedSectionText = "CAR TYPE: " + this.currentCarSegment.CarType;
                    break;
                case "StartDateTime":
                    // In "dd/MM/yyyy" the slash stands for the current culture's date separator,
                    // so day 5 of month 3 shows as 05, the separator, 03, the separator, then the
                    // four-digit year.
                    this.DecodedSectionText = "ARRIVAL DATE: " + this.currentCarSegment.StartDateTime.ToString("dd/MM/yyyy");
                    break;
                case "SegmentNumberOfCars":
                    this.DecodedSectionText = "NUMBER OF CARS: " + this.currentCarSegment.SegmentNumberOfCars;
                    break;
                case "SegmentNumber":
                    this.DecodedSectionText = "SEGMENT NUMBER: " + this.currentCarSegment.SegmentNumber;
                    break;
            }
        }
    }
}
namespace Fenvato.RecentTripGateway.Models.BookingHistory
{
    /// <summary>
    /// Same pattern for hotel segments. The city comes from PropertyLocation, and, as in the car
    /// model, ToUpper uses the current culture.
    /// </summary>
    public class HotelSegmentModel : BaseSegmentModel
    {
        private HotelSegment currentHotelSegment;

        public HotelSegmentModel(HotelSegment currentSegment)
            : base(currentSegment)
        {
            if (currentSegment != null)
            {
                this.currentHotelSegment = currentSegment;
            }
        }

        public override void DecodeSection(string sectionName)
        {
            switch (sectionName)
            {
                case "VendorCode":
                    this.DecodedSectionText = "VENDOR: " + this.currentHotelSegment.Vendor.Name.ToUpper();
                    break;
                case "StatusCode":
                    this.DecodedSectionText = "STATUS CODE: " + this.currentHotelSegment.StatusCode;
                    break;
                case "CityCode":
                    this.DecodedSectionText = "CITY: " + this.currentHotelSegment.PropertyLocation.CityName.ToUpper();
                    break;
                case "EndDateTime":
                    // The "EndDateTime" section is labelled as the departure date and pairs with
                    // "StartDateTime" as the arrival date; both are written day first.
                    this.DecodedSectionText = "DEPERTURE DATE: " + this.currentHotelSegment.EndDateTime.ToString("dd/MM/yyyy");
                    break;
                case "StartDateTime":
                    this.DecodedSectionText = "ARRIVAL DATE: " + this.currentHotelSegment.StartDateTime.ToString("dd/MM/yyyy");
                    break;
                case "NumberOfNights":
                    this.DecodedSectionText = "NUMBER OF NIGHTS: " + this.currentHotelSegment.NumberOfNights;
                    break;
                case "NumberOfRooms":
                    this.DecodedSectionText = "NUMBER OF ROOMS: " + this.currentHotelSegment.NumberOfRooms;
                    break;
                case "SegmentNumber":
                    this.DecodedSectionText = "SEGMENT NUMBER: " + this.currentHotelSegment.SegmentNumber;
                    break;
            }
        }
    }
}
namespace Fenvato.RecentTripGateway.Models.TravellerStatistics
{
    /// <summary>
    /// Adds nothing to the base request, so a statistics request carries only the four inherited
    /// strings.
    /// </summary>
    public class TravellerStatisticsRequestModel : BaseRecentTripRequestModel
    {
    }
}
namespace Fenvato.RecentTripGateway.Helpers
{
    /// <summary>
    /// Exported so a MEF container can supply it. Each instance runs provider discovery in its
    /// constructor, so every new instance scans the provider folder again.
    /// </summary>
    [Export]
    public class RecentTripProviderHelper
    {
        /// <summary>
        /// LoadRecentTripsProviders also assigns this list directly, and its finally block ensures
        /// the list is not null, so the lookup methods call FirstOrDefault without a null check.
        /// </summary>
        [ImportMany(AllowRecomposition = true)]
        private List<Lazy<IRecentTripProvider, Dictionary<string, object>>> recentTripProviders;

        /// <summary>
        /// Stays null, not empty, when the folder is missing, when no providers are found, or when
        /// reading metadata throws during loading.
        /// </summary>
        public List<string> CurrentProviders { get; set; }

        public RecentTripProviderHelper()
        {
            this.LoadRecentTripsProviders();
        }

        /// <summary>
        /// Returns the first discovered provider in export order, or null when none were found.
        /// Lazy.Value creates the provider on first access and returns that same instance on later
        /// calls.
        /// </summary>
        public IRecentTripProvider GetSpecificRecentTripProvider()
        {
            IRecentTripProvider recentTripProvider = null;
            Lazy<IRecentTripProvider, Dictionary<string, object>> provider = this.recentTripProviders.FirstOrDefault();
            if (provider != null)
            {
                recentTripProvider = provider.Value;
            }

            return recentTripProvider;
        }

        public IRecentTripProvider GetSpecificRecentTripProvider(string providerCode)
        {
            // A null or empty code returns null without searching the list.
            if (String.IsNullOrEmpty(providerCode))
            {
                return null;
            }

            IRecentTripProvider recentTripProvider = null;
            // Matching ignores case under the invariant culture, so "abc" finds a provider
            // exported as "ABC". The Metadata indexer throws KeyNotFoundException if an export
            // checked before the match has no ProviderCode entry.
            Lazy<IRecentTripProvider, Dictionary<string, object>> provider = this.recentTripProviders.FirstOrDefault((p) => p.Metadata["ProviderCode"].ToString().Equals(providerCode, StringComparison.InvariantCultureIgnoreCase));
            if (provider != null)
            {
                recentTripProvider = provider.Value;
            }

            return recentTripProvider;
        }

        /// <summary>
        /// Any exception, including a missing ProviderCode key while CurrentProviders is being
        /// built, is logged through Tracing and swallowed, so a bad provider assembly does not make
        /// construction fail.
        /// </summary>
        private void LoadRecentTripsProviders()
        {
            try
            {
                // The folder is resolved against the application base directory, not the current
                // working directory.
                string directory =
                    string.Format("{0}\\RecentTripProviders\\",
                    AppDomain.CurrentDomain.BaseDirectory);

                // Without the folder no catalog is built. The early return still runs the finally
                // block, which leaves an empty provider list.
                if (!Directory.Exists(directory))
                {
                    return;
                }

                // An aggregate catalog that combines multiple catalogs
                var aggregateCatalog = new AggregateCatalog();
                // Adds all the folder catalog and its parts to the aggregate one
                aggregateCatalog.Catalogs.Add(new DirectoryCatalog(directory));
                // Add our current assembly catalog
                aggregateCatalog.Catalogs.Add(new AssemblyCatalog(Assembly.GetExecutingAssembly()));

                // Create the DependencyInjection container with our aggregatecatalog
                var compositionContainer = new CompositionContainer(aggregateCatalog);

                // GetExports returns lazy wrappers, so no provider is constructed here. The
                // DirectoryCatalog scans the folder's *.dll files by default, and the
                // AssemblyCatalog adds this assembly's own exports.
                this.recentTripProviders = compositionContainer.GetExports<IRecentTripProvider, Dictionary<string, object>>().ToList();
                if (this.recentTripProviders != null && this.recentTripProviders.Any())
                {
                    // Reads metadata right away, so an export without ProviderCode throws here,
                    // after the provider list has already been assigned.
                    this.CurrentProviders = this.recentTripProviders.Select(p => p.Metadata["ProviderCode"].ToString()).ToList();
                }

            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, Resources.Error_loading_RecentTrips_providers);
            }
            finally
            {
                if (this.recentTripProviders == null)
                {
                    // Leaves a non-null list on every path out of the method: early return,
                    // exception, or nothing found.
                    this.recentTripProviders = new List<Lazy<IRecentTripProvider, Dictionary<string, object>>>();
                }
            }
        }

    }
}
namespace Fenvato.RecentTripGateway.Interfaces
{
    /// <summary>
    /// Contract each discovered provider implements; RecentTripProviderHelper selects among
    /// implementations by the ProviderCode metadata on their exports.
    /// </summary>
    public interface IRecentTripProvider
    {
        RecentTripsMainViewModel RetrieveBookingHistories(Models.BookingHistory.BookingHistoryRequestModel recentTripRequest);
        TravellerStatisticsViewModel GetTravellerStatistics(Models.TravellerStatistics.TravellerStatisticsRequestModel keyStatisticsRequest);
        /// <summary>
        /// Returns segments as the abstract BaseSegmentModel, so callers handle any segment model
        /// through the shared DecodeSectionCommand and DecodedSectionText.
        /// </summary>
        ObservableCollection<BaseSegmentModel> RetrievePNRSegments(Fenvato.RecentTripGateway.Models.BookingHistory.BasePNRSegmentsRequestModel recentTripRequest);
    }
}
