using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.Helpers;
using Fenvato.Smartpoint.CommonLibrary.Model;
using Fenvato.Smartpoint.Plugins.ServiceSegments.Helpers;
using Fenvato.Smartpoint.Plugins.ServiceSegments.Interfaces;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.ServiceSegments.ViewModels
{
    /// <summary>
    /// Backs the service segment dialog: the passenger, then either a booked flight segment or a
    /// carrier with departure and arrival city and date, a reason code of that carrier with its
    /// override text, and the fee. The controller fills the passenger and segment lists and sets
    /// the submit command.
    /// </summary>
    public class ServiceSegmentsViewModel : ViewModelBase, IServiceSegmentsViewModel
    {
        private readonly ServiceSegmentHelper serviceSegmentHelper = new ServiceSegmentHelper();
        private readonly AirlineEmdHelper airlineEmdHelper = new AirlineEmdHelper();

        private BookingFile bookingFile;
        private List<string> passengersList;
        private string selectedPassenger;
        private ObservableCollection<AirSegment> segmentList;
        private AirSegment selectedSegmentObject;
        private ObservableCollection<AirVendor> airlinesList;
        private AirVendor selectedAirline;
        private string departureCityText;
        private CityLocationModel departureCity;
        private string arrivalCityText;
        private CityLocationModel arrivalCity;
        private string segmentDate;
        private ObservableCollection<ReasonCodeViewModel> reasonCodes = new ObservableCollection<ReasonCodeViewModel>();
        private ReasonCodeViewModel selectedReasonCode;
        private string reasonCodeOverrideDescription;
        private string segmentFee;
        private RelayCommand submitCommand;

        public ServiceSegmentsViewModel(BookingFile bookingFile)
        {
            this.bookingFile = bookingFile;
        }

        public BookingFile BookingFile
        {
            get { return bookingFile; }
            set
            {
                bookingFile = value;
                OnPropertyChanged("BookingFile");
            }
        }

        public List<string> PassengersList
        {
            get { return passengersList; }
            set
            {
                passengersList = value;
                OnPropertyChanged("PassengersList");
            }
        }

        public string SelectedPassenger
        {
            get { return selectedPassenger; }
            set
            {
                selectedPassenger = value;
                OnPropertyChanged("SelectedPassenger");
            }
        }

        /// <summary>
        /// Gets or sets the booked flight segments a service segment can be attached to.
        /// </summary>
        public ObservableCollection<AirSegment> SegmentList
        {
            get { return segmentList; }
            set
            {
                segmentList = value;
                OnPropertyChanged("SegmentList");
            }
        }

        /// <summary>
        /// Gets or sets the chosen flight segment; choosing one clears the carrier, cities and date
        /// typed by hand and offers the reason codes of the segment's carrier.
        /// </summary>
        public AirSegment SelectedSegmentObject
        {
            get { return selectedSegmentObject; }
            set
            {
                selectedSegmentObject = value;
                OnPropertyChanged("SelectedSegmentObject");
                if (value != null)
                {
                    SelectedAirline = null;
                    DepartureCityText = null;
                    ArrivalCityText = null;
                    SegmentDate = null;
                    LoadReasonCodes(value.Carrier.Code);
                }
            }
        }

        /// <summary>
        /// Gets the carriers that take service segments, for a segment typed by hand.
        /// </summary>
        public ObservableCollection<AirVendor> AirlinesList
        {
            get
            {
                return airlinesList ?? (airlinesList = new ObservableCollection<AirVendor>(
                    airlineEmdHelper.AirlinesEmdDetails.Select(d => new AirVendor(d.CarrierCode))));
            }
        }

        /// <summary>
        /// Gets or sets the carrier of a segment typed by hand; choosing one drops the chosen flight
        /// segment and offers the carrier's reason codes.
        /// </summary>
        public AirVendor SelectedAirline
        {
            get { return selectedAirline; }
            set
            {
                selectedAirline = value;
                OnPropertyChanged("SelectedAirline");
                if (value != null)
                {
                    SelectedSegmentObject = null;
                    LoadReasonCodes(value.Code);
                }
            }
        }

        /// <summary>
        /// Gets or sets the departure city as typed; its first three letters pick
        /// <see cref="DepartureCity"/>.
        /// </summary>
        public string DepartureCityText
        {
            get { return departureCityText; }
            set
            {
                departureCityText = value;
                OnPropertyChanged("DepartureCityText");
                DepartureCity = serviceSegmentHelper.GetCityLocationModel(value, DepartureCity, TravelDataCacheHelper.Instance.UbietyModelObservableCollection);
            }
        }

        public CityLocationModel DepartureCity
        {
            get { return departureCity; }
            set
            {
                departureCity = value;
                OnPropertyChanged("DepartureCity");
            }
        }

        /// <summary>
        /// Gets or sets the arrival city as typed; its first three letters pick
        /// <see cref="ArrivalCity"/>.
        /// </summary>
        public string ArrivalCityText
        {
            get { return arrivalCityText; }
            set
            {
                arrivalCityText = value;
                OnPropertyChanged("ArrivalCityText");
                ArrivalCity = serviceSegmentHelper.GetCityLocationModel(value, ArrivalCity, TravelDataCacheHelper.Instance.UbietyModelObservableCollection);
            }
        }

        public CityLocationModel ArrivalCity
        {
            get { return arrivalCity; }
            set
            {
                arrivalCity = value;
                OnPropertyChanged("ArrivalCity");
            }
        }

        /// <summary>
        /// Gets or sets the date of a segment typed by hand (DDMMM).
        /// </summary>
        public string SegmentDate
        {
            get { return segmentDate; }
            set
            {
                segmentDate = value;
                OnPropertyChanged("SegmentDate");
            }
        }

        public ObservableCollection<ReasonCodeViewModel> ReasonCodes
        {
            get { return reasonCodes; }
        }

        /// <summary>
        /// Gets or sets the chosen reason code; choosing one fills the override text from its fee
        /// description.
        /// </summary>
        public ReasonCodeViewModel SelectedReasonCode
        {
            get { return selectedReasonCode; }
            set
            {
                selectedReasonCode = value;
                OnPropertyChanged("SelectedReasonCode");
                ReasonCodeOverrideDescription = serviceSegmentHelper.GetReasonCodeOverideDescription(value);
            }
        }

        public string ReasonCodeOverrideDescription
        {
            get { return reasonCodeOverrideDescription; }
            set
            {
                reasonCodeOverrideDescription = value;
                OnPropertyChanged("ReasonCodeOverrideDescription");
            }
        }

        public string SegmentFee
        {
            get { return segmentFee; }
            set
            {
                segmentFee = value;
                OnPropertyChanged("SegmentFee");
            }
        }

        public RelayCommand SubmitCommand
        {
            get { return submitCommand; }
            set
            {
                submitCommand = value;
                OnPropertyChanged("SubmitCommand");
            }
        }

        /// <summary>
        /// Gets whether the dialog cannot be sent yet: no passenger or reason code, neither a
        /// flight segment nor a carrier with departure city, a date not in DDMMM form, or an
        /// override text longer than allowed.
        /// </summary>
        public bool IsViewModelInValid()
        {
            if (string.IsNullOrEmpty(SelectedPassenger) || SelectedReasonCode == null)
            {
                return true;
            }

            if (SelectedSegmentObject == null && (SelectedAirline == null || DepartureCity == null))
            {
                return true;
            }

            return !serviceSegmentHelper.ValidateSegmentDate(SegmentDate)
                || !serviceSegmentHelper.ValidateReasonCodeOverrideDescription(ReasonCodeOverrideDescription);
        }

        /// <summary>
        /// Empties everything but the passenger, after a sell went through.
        /// </summary>
        public void ClearAll()
        {
            SelectedSegmentObject = null;
            SelectedAirline = null;
            DepartureCityText = null;
            ArrivalCityText = null;
            SegmentDate = null;
            ReasonCodes.Clear();
            SelectedReasonCode = null;
            SegmentFee = null;
        }

        private void LoadReasonCodes(string carrierCode)
        {
            ReasonCodes.Clear();
            SelectedReasonCode = null;
            AirlineEmdDetail detail = airlineEmdHelper.GetAirlineEmdDetail(carrierCode);
            if (detail == null)
            {
                AddErrorMessage(Properties.Resources.SVC_AIRLINE_NOT_SUPPORTED);
                return;
            }

            foreach (AirlineEmdData data in detail.AirlineEmdData)
            {
                ReasonCodes.Add(new ReasonCodeViewModel(data));
            }
        }
    }
}
