using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.CommonLibrary.Controls.Sell.ViewModels
{
    /// <summary>What a car sell form holds: vendor, pick-up and drop-off, car type and number of cars.</summary>
    public abstract class CarSellViewModelBase : SellViewModelBase
    {
        protected CarSellViewModelBase()
        {
            this.PickupDateTime = DateTime.Today.AddDays(1).AddHours(9);
            this.DropOffDateTime = DateTime.Today.AddDays(2).AddHours(9);
            this.NumberOfCars = 1;
        }

        /// <summary>Two-letter code of the car rental vendor.</summary>
        public string VendorCode { get { return this.Get<string>("VendorCode"); } set { this.Set("VendorCode", value); } }

        /// <summary>IATA code of the pick-up city.</summary>
        public string CityCode { get { return this.Get<string>("CityCode"); } set { this.Set("CityCode", value); } }

        public DateTime PickupDateTime { get { return this.Get<DateTime>("PickupDateTime"); } set { this.Set("PickupDateTime", value); } }

        public DateTime DropOffDateTime { get { return this.Get<DateTime>("DropOffDateTime"); } set { this.Set("DropOffDateTime", value); } }

        /// <summary>Four-letter car type (ECAR).</summary>
        public string CarType { get { return this.Get<string>("CarType"); } set { this.Set("CarType", value); } }

        public int NumberOfCars { get { return this.Get<int>("NumberOfCars"); } set { this.Set("NumberOfCars", value); } }

        public string RateCode { get { return this.Get<string>("RateCode"); } set { this.Set("RateCode", value); } }

        /// <summary>Vendor, city, times (pick-up not past, drop-off after it), car type and number of cars (1 to 9).</summary>
        protected List<string> ValidateRental()
        {
            var errors = new List<string>();
            if (!Matches(Upper(this.VendorCode), "[A-Z0-9]{2}"))
            {
                errors.Add("CAR VENDOR MUST BE TWO CHARACTERS");
            }

            if (!Matches(Upper(this.CityCode), "[A-Z]{3}"))
            {
                errors.Add("CITY MUST BE A THREE-LETTER CODE");
            }

            if (this.PickupDateTime.Date < DateTime.Today)
            {
                errors.Add("PICK-UP DATE CANNOT BE IN THE PAST");
            }

            if (this.DropOffDateTime <= this.PickupDateTime)
            {
                errors.Add("DROP-OFF MUST BE AFTER PICK-UP");
            }

            if (!Matches(Upper(this.CarType), "[A-Z]{4}"))
            {
                errors.Add("CAR TYPE MUST BE FOUR LETTERS");
            }

            if (this.NumberOfCars < 1 || this.NumberOfCars > 9)
            {
                errors.Add("NUMBER OF CARS MUST BE 1 TO 9");
            }

            return errors;
        }

        /// <summary>The dates, city and car part of a car sell: LON10MAR-12MARECAR.</summary>
        protected string RentalPart(string desk)
        {
            return Upper(this.CityCode) + Upper(desk) + this.PickupDateTime.ToDDMMMFormatString() + "-" + this.DropOffDateTime.ToDDMMMFormatString() + Upper(this.CarType);
        }

        /// <summary>/ARR-0900/DT-1700 (with -XX123 after the arrival time when a flight is given).</summary>
        protected string TimesPart(string arrivalFlight)
        {
            string flight = Upper(arrivalFlight).Length > 0 ? "-" + Upper(arrivalFlight) : string.Empty;
            return "/ARR-" + this.PickupDateTime.ToString("HHmm", CultureInfo.InvariantCulture) + flight + "/DT-" + this.DropOffDateTime.ToString("HHmm", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// The car direct sell and modify dialog. A direct sell books a car of a vendor (0CAR entry
    /// with NN status); a modify changes the dates, times, car type or optional data of a car
    /// segment of the booking file (CAM entry). Guarantee card, frequent traveller, discount and
    /// loyalty numbers are offered from the booking file's remarks, with the patterns of the host.
    /// </summary>
    public class CarDirectSellModifyViewModel : CarSellViewModelBase
    {
        private readonly string guaranteeCreditCardPattern;
        private readonly string frequentTravellerApolloPnrField;
        private readonly string frequentTravellerElsavanPnrField;
        private readonly string frequentTravellerApolloNumberPattern;
        private readonly string frequentTravellerElsavanNumberPattern;
        private readonly string cdNumberApolloPattern;
        private readonly string cdNumberElsavanPattern;
        private readonly string frequentRenterApolloPattern;
        private readonly string frequentRenterElsavanPattern;

        public CarDirectSellModifyViewModel(bool isDirectSell, string guaranteeCreditCardPattern, string frequentTravellerApolloPnrField, string frequentTravellerElsavanPnrField, string frequentTravellerApolloNumberPattern, string frequentTravellerElsavanNumberPattern, string cdNumberApolloPattern, string cdNumberElsavanPattern, string frequentRenterApolloPattern, string frequentRenterElsavanPattern)
        {
            this.IsDirectSell = isDirectSell;
            this.guaranteeCreditCardPattern = guaranteeCreditCardPattern;
            this.frequentTravellerApolloPnrField = frequentTravellerApolloPnrField;
            this.frequentTravellerElsavanPnrField = frequentTravellerElsavanPnrField;
            this.frequentTravellerApolloNumberPattern = frequentTravellerApolloNumberPattern;
            this.frequentTravellerElsavanNumberPattern = frequentTravellerElsavanNumberPattern;
            this.cdNumberApolloPattern = cdNumberApolloPattern;
            this.cdNumberElsavanPattern = cdNumberElsavanPattern;
            this.frequentRenterApolloPattern = frequentRenterApolloPattern;
            this.frequentRenterElsavanPattern = frequentRenterElsavanPattern;
            this.GuaranteeCards = new ObservableCollection<string>();
            this.FrequentTravellerNumbers = new ObservableCollection<string>();
            this.DiscountNumbers = new ObservableCollection<string>();
            this.LoyaltyNumbers = new ObservableCollection<string>();
            this.CarSegments = new ObservableCollection<CarRentalSegment>();
        }

        /// <summary>True for a direct sell, false for a modify.</summary>
        public bool IsDirectSell { get; private set; }

        /// <summary>Rental desk of the vendor in the city: category letter and two digits (T01); optional.</summary>
        public string DeskCode { get { return this.Get<string>("DeskCode"); } set { this.Set("DeskCode", value); } }

        /// <summary>Arrival flight: airline code and number (UA123); optional.</summary>
        public string ArrivalFlight { get { return this.Get<string>("ArrivalFlight"); } set { this.Set("ArrivalFlight", value); } }

        public ObservableCollection<CarRentalSegment> CarSegments { get; private set; }

        public int SegmentNumber { get { return this.Get<int>("SegmentNumber"); } set { this.Set("SegmentNumber", value); } }

        public ObservableCollection<string> GuaranteeCards { get; private set; }

        /// <summary>Card guaranteeing the rental: card code, number, EXP and MMYY; optional.</summary>
        public string Guarantee { get { return this.Get<string>("Guarantee"); } set { this.Set("Guarantee", value); } }

        public ObservableCollection<string> FrequentTravellerNumbers { get; private set; }

        /// <summary>Frequent flyer number to credit: airline code and number; optional.</summary>
        public string FrequentTraveller { get { return this.Get<string>("FrequentTraveller"); } set { this.Set("FrequentTraveller", value); } }

        public ObservableCollection<string> DiscountNumbers { get; private set; }

        public string CorporateDiscount { get { return this.Get<string>("CorporateDiscount"); } set { this.Set("CorporateDiscount", value); } }

        public ObservableCollection<string> LoyaltyNumbers { get; private set; }

        /// <summary>The vendor's frequent renter number; optional.</summary>
        public string LoyaltyNumber { get { return this.Get<string>("LoyaltyNumber"); } set { this.Set("LoyaltyNumber", value); } }

        /// <summary>
        /// Fills the form from the booking file: the numbers its remarks hold for the host in use,
        /// and, for a modify, the car segment given (the first one when none is given).
        /// </summary>
        public void LoadCarDirectSellModify(BookingFile bookingFile, Gds gds, CommunicationFactory communicationFactory, AgencyInformation agencyInformation, int tabIndex, int? segmentId)
        {
            this.SelectedTabIndex = tabIndex;
            bool apollo = gds == Gds.Apollo;
            HotelDirectSellModifyViewModel.Fill(this.GuaranteeCards, FindInRemarks(bookingFile, this.guaranteeCreditCardPattern, null));
            HotelDirectSellModifyViewModel.Fill(this.FrequentTravellerNumbers, FindInRemarks(bookingFile, apollo ? this.frequentTravellerApolloNumberPattern : this.frequentTravellerElsavanNumberPattern, apollo ? this.frequentTravellerApolloPnrField : this.frequentTravellerElsavanPnrField));
            HotelDirectSellModifyViewModel.Fill(this.DiscountNumbers, FindInRemarks(bookingFile, apollo ? this.cdNumberApolloPattern : this.cdNumberElsavanPattern, null));
            HotelDirectSellModifyViewModel.Fill(this.LoyaltyNumbers, FindInRemarks(bookingFile, apollo ? this.frequentRenterApolloPattern : this.frequentRenterElsavanPattern, null));
            this.Guarantee = this.GuaranteeCards.FirstOrDefault();
            this.FrequentTraveller = this.FrequentTravellerNumbers.FirstOrDefault();

            HotelDirectSellModifyViewModel.Fill(this.CarSegments, bookingFile == null ? new List<CarRentalSegment>() : bookingFile.CarRentalSegments.ToList());
            if (!this.IsDirectSell)
            {
                CarRentalSegment segment = this.CarSegments.FirstOrDefault(s => !segmentId.HasValue || s.SegmentNumber == segmentId.Value);
                if (segment != null)
                {
                    this.SegmentNumber = segment.SegmentNumber;
                    this.VendorCode = segment.Vendor == null ? null : segment.Vendor.Code;
                    this.CityCode = segment.Location == null ? null : segment.Location.Code;
                    this.PickupDateTime = segment.StartDateTime;
                    this.DropOffDateTime = segment.EndDateTime;
                    this.CarType = segment.CarType == null ? null : segment.CarType.PseudoTypeCode;
                    this.NumberOfCars = Math.Max(1, segment.SegmentNumberOfCars);
                    this.RateCode = segment.RateCode;
                }
            }
        }

        public override IEnumerable<string> Validate()
        {
            var errors = new List<string>();
            if (this.IsDirectSell)
            {
                errors.AddRange(this.ValidateRental());
                if (Upper(this.DeskCode).Length > 0 && !Matches(Upper(this.DeskCode), "[A-Z][0-9]{2}"))
                {
                    errors.Add("RENTAL LOCATION MUST BE A LETTER AND TWO DIGITS");
                }
            }
            else
            {
                if (this.SegmentNumber < 1)
                {
                    errors.Add("SELECT THE CAR SEGMENT TO MODIFY");
                }

                if (this.DropOffDateTime <= this.PickupDateTime)
                {
                    errors.Add("DROP-OFF MUST BE AFTER PICK-UP");
                }

                if (!Matches(Upper(this.CarType), "[A-Z]{4}"))
                {
                    errors.Add("CAR TYPE MUST BE FOUR LETTERS");
                }
            }

            if (Upper(this.ArrivalFlight).Length > 0 && !Matches(Upper(this.ArrivalFlight), "[A-Z0-9]{2}[0-9]{1,4}"))
            {
                errors.Add("ARRIVAL FLIGHT MUST BE AIRLINE CODE AND FLIGHT NUMBER");
            }

            ValidateGuaranteeAndTraveller(errors, this.Guarantee, this.FrequentTraveller);

            return errors;
        }

        /// <summary>
        /// Direct sell: 0CARZENN1LONT0110MAR-12MARECAR/ARR-0900/DT-1700, then /G-, /FT-, /CD-, /FG-
        /// and /RC- when given. Modify: CAM2/D/10MAR-12MAR/ARR-0900/DT-1700+T/ECAR, with the optional
        /// fields as O/.
        /// </summary>
        protected override string BuildHostRequest()
        {
            var optional = new StringBuilder();
            HotelPassiveSellViewModel.AppendOptional(optional, "/G-", this.Guarantee);
            HotelPassiveSellViewModel.AppendOptional(optional, "/FT-", this.FrequentTraveller);
            HotelPassiveSellViewModel.AppendOptional(optional, "/CD-", this.CorporateDiscount);
            HotelPassiveSellViewModel.AppendOptional(optional, "/FG-", this.LoyaltyNumber);
            HotelPassiveSellViewModel.AppendOptional(optional, "/RC-", this.RateCode);

            if (this.IsDirectSell)
            {
                return "0CAR" + Upper(this.VendorCode) + "NN" + this.NumberOfCars.ToString(CultureInfo.InvariantCulture)
                    + this.RentalPart(this.DeskCode) + this.TimesPart(this.ArrivalFlight) + optional;
            }

            var changes = new List<string>
            {
                "D/" + this.PickupDateTime.ToDDMMMFormatString() + "-" + this.DropOffDateTime.ToDDMMMFormatString() + this.TimesPart(this.ArrivalFlight),
                "T/" + Upper(this.CarType)
            };
            return ModifyEntry("CAM", this.SegmentNumber, changes, optional.ToString());
        }
    }

    /// <summary>
    /// The car passive sell dialog: records a car booked outside the host (0CAR entry with a BK
    /// status), with its confirmation and rate code when given.
    /// </summary>
    public class CarPassiveSellViewModel : CarSellViewModelBase
    {
        public CarPassiveSellViewModel(CommunicationFactory communicationFactory)
        {
        }

        public string ConfirmationNumber { get { return this.Get<string>("ConfirmationNumber"); } set { this.Set("ConfirmationNumber", value); } }

        /// <summary>Opens an empty form.</summary>
        public void LoadCarPassiveSell()
        {
            this.HostRequest = string.Empty;
        }

        public override IEnumerable<string> Validate()
        {
            return this.ValidateRental();
        }

        /// <summary>0CARZEBK1LON10MAR-12MARECAR/ARR-0900/DT-1700, then /CF- and /RC- when given.</summary>
        protected override string BuildHostRequest()
        {
            var entry = new StringBuilder("0CAR");
            entry.Append(Upper(this.VendorCode)).Append("BK").Append(this.NumberOfCars.ToString(CultureInfo.InvariantCulture))
                .Append(this.RentalPart(null)).Append(this.TimesPart(null));
            HotelPassiveSellViewModel.AppendOptional(entry, "/CF-", this.ConfirmationNumber);
            HotelPassiveSellViewModel.AppendOptional(entry, "/RC-", this.RateCode);
            return entry.ToString();
        }
    }
}
