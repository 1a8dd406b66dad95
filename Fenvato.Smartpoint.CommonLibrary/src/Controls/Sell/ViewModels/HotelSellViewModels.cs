/*
 * Three hotel sell forms share HotelSellViewModelBase, which holds the chain, stay, room count and
 * confirmation and checks them in ValidateStay. HotelDirectSellModifyViewModel either sells a room
 * at a property or modifies an existing hotel segment. It is loaded from a booking file, offers
 * guarantee, frequent traveller and discount numbers found in the remarks with the current host's
 * patterns, and builds a 0HHL or HOM entry. HotelPassiveSellViewModel records a hotel booked
 * elsewhere as a 0HTL entry. Each form checks its fields in Validate and assembles the entry from
 * them in BuildHostRequest.
 */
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
    /// <summary>What a hotel sell form holds: the property, the stay and the rate.</summary>
    public abstract class HotelSellViewModelBase : SellViewModelBase
    {
        protected HotelSellViewModelBase()
        {
            // Defaults to a one-night stay from today with one room.
            this.CheckInDate = DateTime.Today;
            this.CheckOutDate = DateTime.Today.AddDays(1);
            this.NumberOfRooms = 1;
        }

        /// <summary>Two-letter code of the hotel chain.</summary>
        public string ChainCode { get { return this.Get<string>("ChainCode"); } set { this.Set("ChainCode", value); } }

        public DateTime CheckInDate { get { return this.Get<DateTime>("CheckInDate"); } set { this.Set("CheckInDate", value); } }

        public DateTime CheckOutDate { get { return this.Get<DateTime>("CheckOutDate"); } set { this.Set("CheckOutDate", value); } }

        public int NumberOfRooms { get { return this.Get<int>("NumberOfRooms"); } set { this.Set("NumberOfRooms", value); } }

        public string ConfirmationNumber { get { return this.Get<string>("ConfirmationNumber"); } set { this.Set("ConfirmationNumber", value); } }

        /// <summary>Chain, stay (check-in not past, check-out after it) and number of rooms (1 to 9).</summary>
        protected List<string> ValidateStay()
        {
            // A new list is returned so callers can append their own checks, as the passive form
            // does.
            var errors = new List<string>();
            if (!Matches(Upper(this.ChainCode), "[A-Z0-9]{2}"))
            {
                errors.Add("HOTEL CHAIN MUST BE TWO CHARACTERS");
            }

            if (this.CheckInDate.Date < DateTime.Today)
            {
                errors.Add("CHECK-IN DATE CANNOT BE IN THE PAST");
            }

            // A same-day stay fails: 05MAR to 05MAR is rejected, 05MAR to 06MAR is one night.
            if (this.CheckOutDate.Date <= this.CheckInDate.Date)
            {
                errors.Add("CHECK-OUT DATE MUST BE AFTER CHECK-IN DATE");
            }

            if (this.NumberOfRooms < 1 || this.NumberOfRooms > 9)
            {
                errors.Add("NUMBER OF ROOMS MUST BE 1 TO 9");
            }

            return errors;
        }
    }

    /// <summary>
    /// The hotel direct sell and modify dialog. A direct sell books a room of a property at a rate
    /// (0HHL entry); a modify changes the dates, rooms or rate of a hotel segment of the booking
    /// file (HOM entry). Guarantee card, frequent traveller and discount numbers are offered from
    /// the booking file's remarks, with the patterns of the host in use.
    /// </summary>
    public class HotelDirectSellModifyViewModel : HotelSellViewModelBase
    {
        /// <summary>
        /// Patterns and PNR fields for finding numbers in the booking file's remarks, one set for
        /// Apollo and one for Elsavan; LoadHotelDirectSellModify picks the set by CurrentGds.
        /// </summary>
        private readonly string frequentTravellerApolloNumberPattern;
        private readonly string frequentTravellerApolloPnrField;
        private readonly string frequentTravellerElsavanNumberPattern;
        private readonly string frequentTravellerElsavanPnrField;
        private readonly string guaranteeCreditCardApolloPattern;
        private readonly string guaranteeCreditCardElsavanPattern;
        private readonly string cdNumberElsavanPattern;
        private readonly string cdNumberApolloPattern;

        public HotelDirectSellModifyViewModel(bool isDirectSell, string frequentTravellerApolloNumberPattern, string frequentTravellerApolloPnrField, string frequentTravellerElsavanNumberPattern, string frequentTravellerElsavanPnrField, string guaranteeCreditCardApolloPattern, string guaranteeCreditCardElsavanPattern, string cdNumberElsavanPattern, string cdNumberApolloPattern, CommunicationFactory communicationFactory)
        {
            this.IsDirectSell = isDirectSell;
            this.frequentTravellerApolloNumberPattern = frequentTravellerApolloNumberPattern;
            this.frequentTravellerApolloPnrField = frequentTravellerApolloPnrField;
            this.frequentTravellerElsavanNumberPattern = frequentTravellerElsavanNumberPattern;
            this.frequentTravellerElsavanPnrField = frequentTravellerElsavanPnrField;
            this.guaranteeCreditCardApolloPattern = guaranteeCreditCardApolloPattern;
            this.guaranteeCreditCardElsavanPattern = guaranteeCreditCardElsavanPattern;
            this.cdNumberElsavanPattern = cdNumberElsavanPattern;
            this.cdNumberApolloPattern = cdNumberApolloPattern;
            // One adult by default; the lists start empty and are filled on load.
            this.NumberOfAdults = 1;
            this.GuaranteeCards = new ObservableCollection<string>();
            this.FrequentTravellerNumbers = new ObservableCollection<string>();
            this.DiscountNumbers = new ObservableCollection<string>();
            this.HotelSegments = new ObservableCollection<HotelSegment>();
        }

        /// <summary>True for a direct sell, false for a modify.</summary>
        public bool IsDirectSell { get; private set; }

        public Gds CurrentGds { get { return this.Get<Gds>("CurrentGds"); } set { this.Set("CurrentGds", value); } }

        /// <summary>Property identifier (4 or 5 characters).</summary>
        public string PropertyId { get { return this.Get<string>("PropertyId"); } set { this.Set("PropertyId", value); } }

        /// <summary>Room and rate code to book (6 or 7 characters).</summary>
        public string BookingCode { get { return this.Get<string>("BookingCode"); } set { this.Set("BookingCode", value); } }

        /// <summary>Rate access code of a negotiated rate (1 to 6 characters); optional.</summary>
        public string RateAccessCode { get { return this.Get<string>("RateAccessCode"); } set { this.Set("RateAccessCode", value); } }

        public int NumberOfAdults { get { return this.Get<int>("NumberOfAdults"); } set { this.Set("NumberOfAdults", value); } }

        /// <summary>Hotel segments of the booking file (the modify picks one).</summary>
        public ObservableCollection<HotelSegment> HotelSegments { get; private set; }

        /// <summary>Number of the segment to modify.</summary>
        public int SegmentNumber { get { return this.Get<int>("SegmentNumber"); } set { this.Set("SegmentNumber", value); } }

        public ObservableCollection<string> GuaranteeCards { get; private set; }

        /// <summary>Card guaranteeing the booking: card code, number, EXP and MMYY (VI4111111111111111EXP1230); optional.</summary>
        public string Guarantee { get { return this.Get<string>("Guarantee"); } set { this.Set("Guarantee", value); } }

        public ObservableCollection<string> FrequentTravellerNumbers { get; private set; }

        /// <summary>Frequent traveller number to credit: airline code and number (UA12345678); optional.</summary>
        public string FrequentTraveller { get { return this.Get<string>("FrequentTraveller"); } set { this.Set("FrequentTraveller", value); } }

        public ObservableCollection<string> DiscountNumbers { get; private set; }

        public string CorporateDiscount { get { return this.Get<string>("CorporateDiscount"); } set { this.Set("CorporateDiscount", value); } }

        /// <summary>
        /// Fills the form from the booking file: the numbers its remarks hold for the host in use,
        /// and, for a modify, the hotel segment given (the first one when none is given).
        /// </summary>
        public void LoadHotelDirectSellModify(BookingFile bookingFile, AgencyInformation agencyInformation, CommunicationFactory communicationFactory, int tabIndex, int? segmentId)
        {
            this.SelectedTabIndex = tabIndex;
            // Any host other than Apollo uses the Elsavan patterns.
            bool apollo = this.CurrentGds == Gds.Apollo;
            Fill(this.GuaranteeCards, FindInRemarks(bookingFile, apollo ? this.guaranteeCreditCardApolloPattern : this.guaranteeCreditCardElsavanPattern, null));
            // Only the frequent traveller search is given a PNR field; the other two pass null.
            Fill(this.FrequentTravellerNumbers, FindInRemarks(bookingFile, apollo ? this.frequentTravellerApolloNumberPattern : this.frequentTravellerElsavanNumberPattern, apollo ? this.frequentTravellerApolloPnrField : this.frequentTravellerElsavanPnrField));
            Fill(this.DiscountNumbers, FindInRemarks(bookingFile, apollo ? this.cdNumberApolloPattern : this.cdNumberElsavanPattern, null));
            // The first number found is preselected; with none, the field is null and the entry
            // omits it.
            this.Guarantee = this.GuaranteeCards.FirstOrDefault();
            this.FrequentTraveller = this.FrequentTravellerNumbers.FirstOrDefault();
            this.CorporateDiscount = this.DiscountNumbers.FirstOrDefault();

            // Fill replaces the contents in place, so the bound collection instance stays the
            // same.
            Fill(this.HotelSegments, bookingFile == null ? new List<HotelSegment>() : bookingFile.HotelSegments.ToList());
            if (!this.IsDirectSell)
            {
                // With no segmentId the first segment is taken; with an id that matches none,
                // segment is null and the form keeps its current values.
                HotelSegment segment = this.HotelSegments.FirstOrDefault(s => !segmentId.HasValue || s.SegmentNumber == segmentId.Value);
                if (segment != null)
                {
                    this.SegmentNumber = segment.SegmentNumber;
                    // A segment without a vendor leaves the chain code null.
                    this.ChainCode = segment.Vendor == null ? null : segment.Vendor.Code;
                    this.PropertyId = segment.PropertyNumber;
                    this.CheckInDate = segment.StartDateTime.Date;
                    this.CheckOutDate = segment.EndDateTime.Date;
                    // A segment reporting 0 rooms or persons is loaded as 1, inside the range
                    // Validate accepts.
                    this.NumberOfRooms = Math.Max(1, segment.NumberOfRooms);
                    this.NumberOfAdults = Math.Max(1, segment.NumberOfPersons);
                    this.BookingCode = segment.RateCode;
                    this.RateAccessCode = segment.MultiLevelRateCode;
                    this.ConfirmationNumber = segment.ConfirmationNumber;
                }
            }
        }

        public override IEnumerable<string> Validate()
        {
            var errors = new List<string>();
            // A direct sell checks the full stay and the property; a modify checks only what its
            // entry sends: the segment, the date order and the rooms.
            if (this.IsDirectSell)
            {
                errors.AddRange(this.ValidateStay());
                if (!Matches(Upper(this.PropertyId), "[A-Z0-9]{4,5}"))
                {
                    errors.Add("PROPERTY ID MUST BE 4 OR 5 CHARACTERS");
                }
            }
            else
            {
                // SegmentNumber stays 0 until a segment is loaded or picked, and 0 fails here.
                if (this.SegmentNumber < 1)
                {
                    errors.Add("SELECT THE HOTEL SEGMENT TO MODIFY");
                }

                if (this.CheckOutDate.Date <= this.CheckInDate.Date)
                {
                    errors.Add("CHECK-OUT DATE MUST BE AFTER CHECK-IN DATE");
                }

                if (this.NumberOfRooms < 1 || this.NumberOfRooms > 9)
                {
                    errors.Add("NUMBER OF ROOMS MUST BE 1 TO 9");
                }
            }

            // Both forms check these because both entries carry the booking code and the adult
            // count.
            if (!Matches(Upper(this.BookingCode), "[A-Z0-9]{6,7}"))
            {
                errors.Add("BOOKING CODE MUST BE 6 OR 7 CHARACTERS");
            }

            if (this.NumberOfAdults < 1 || this.NumberOfAdults > 9)
            {
                errors.Add("NUMBER OF ADULTS MUST BE 1 TO 9");
            }

            // Blank means no rate access code; one that is given must be 1 to 6 characters.
            if (Upper(this.RateAccessCode).Length > 0 && !Matches(Upper(this.RateAccessCode), "[A-Z0-9]{1,6}"))
            {
                errors.Add("RATE ACCESS CODE MUST BE 1 TO 6 CHARACTERS");
            }

            // Adds its messages to the same list.
            ValidateGuaranteeAndTraveller(errors, this.Guarantee, this.FrequentTraveller);

            return errors;
        }

        /// <summary>
        /// Direct sell: 0HHLXXNN105MAR07MARPROP1+ABC1234-2, then @rate access code and /G-, /FT-, /CD-
        /// optional fields. Modify: HOM1/D/05MAR-07MAR+R/1ABC1234-2, with the optional fields as O/.
        /// </summary>
        protected override string BuildHostRequest()
        {
            // Built first because both entries end with these optional fields, always in the order
            // /G-, /FT-, /CD-.
            var optional = new StringBuilder();
            if (Upper(this.Guarantee).Length > 0)
            {
                optional.Append("/G-").Append(Upper(this.Guarantee));
            }

            if (Upper(this.FrequentTraveller).Length > 0)
            {
                optional.Append("/FT-").Append(Upper(this.FrequentTraveller));
            }

            if (Upper(this.CorporateDiscount).Length > 0)
            {
                optional.Append("/CD-").Append(Upper(this.CorporateDiscount));
            }

            // Single digits, since Validate keeps both counts within 1 to 9.
            string rooms = this.NumberOfRooms.ToString(CultureInfo.InvariantCulture);
            string adults = this.NumberOfAdults.ToString(CultureInfo.InvariantCulture);
            if (this.IsDirectSell)
            {
                var entry = new StringBuilder("0HHL");
                entry.Append(Upper(this.ChainCode)).Append("NN").Append(rooms)
                    .Append(this.CheckInDate.ToDDMMMFormatString()).Append(this.CheckOutDate.ToDDMMMFormatString())
                    .Append(Upper(this.PropertyId)).Append('+').Append(Upper(this.BookingCode)).Append('-').Append(adults);
                // With rate access code CORP and frequent traveller UA12345678, the direct sell
                // ends ...ABC1234-2@CORP/FT-UA12345678.
                if (Upper(this.RateAccessCode).Length > 0)
                {
                    entry.Append('@').Append(Upper(this.RateAccessCode));
                }

                return entry.Append(optional).ToString();
            }

            // The modify always sends both the dates and the room change, even when only one of
            // them was edited.
            var changes = new List<string>
            {
                "D/" + this.CheckInDate.ToDDMMMFormatString() + "-" + this.CheckOutDate.ToDDMMMFormatString(),
                "R/" + rooms + Upper(this.BookingCode) + "-" + adults
            };
            return ModifyEntry("HOM", this.SegmentNumber, changes, optional.ToString());
        }

        /// <summary>
        /// Clears and refills the target rather than replacing it, so views bound to that instance
        /// see the change.
        /// </summary>
        internal static void Fill<T>(ObservableCollection<T> target, IEnumerable<T> items)
        {
            target.Clear();
            foreach (T item in items)
            {
                target.Add(item);
            }
        }
    }

    /// <summary>
    /// The hotel passive sell dialog: records a hotel booked outside the host (0HTL entry with a BK
    /// status) with its city, stay, rooms and, optionally, property, name, rate and confirmation.
    /// </summary>
    public class HotelPassiveSellViewModel : HotelSellViewModelBase
    {
        /// <summary>IATA code of the hotel's city.</summary>
        public string CityCode { get { return this.Get<string>("CityCode"); } set { this.Set("CityCode", value); } }

        public string PropertyId { get { return this.Get<string>("PropertyId"); } set { this.Set("PropertyId", value); } }

        public string HotelName { get { return this.Get<string>("HotelName"); } set { this.Set("HotelName", value); } }

        public string RateCode { get { return this.Get<string>("RateCode"); } set { this.Set("RateCode", value); } }

        /// <summary>Opens an empty form.</summary>
        public void LoadHotelPassiveSell(CommunicationFactory communicationFactory)
        {
            // Only the entry is reset here.
            this.HostRequest = string.Empty;
        }

        public override IEnumerable<string> Validate()
        {
            // Starts from ValidateStay, so a passive stay also needs a chain code and cannot start
            // in the past.
            List<string> errors = this.ValidateStay();
            if (!Matches(Upper(this.CityCode), "[A-Z]{3}"))
            {
                errors.Add("CITY MUST BE A THREE-LETTER CODE");
            }

            // The property id is optional here, but one that is given must still be 4 or 5
            // characters.
            if (Upper(this.PropertyId).Length > 0 && !Matches(Upper(this.PropertyId), "[A-Z0-9]{4,5}"))
            {
                errors.Add("PROPERTY ID MUST BE 4 OR 5 CHARACTERS");
            }

            return errors;
        }

        /// <summary>0HTLXXBK1LON05MAR-OUT07MAR, then /P-, /H-, /R- and /CF- when given.</summary>
        protected override string BuildHostRequest()
        {
            // Optional fields follow in the order P, H, R, CF; with hotel name GRAND and
            // confirmation 12345 the entry continues /H-GRAND/CF-12345.
            var entry = new StringBuilder("0HTL");
            entry.Append(Upper(this.ChainCode)).Append("BK").Append(this.NumberOfRooms.ToString(CultureInfo.InvariantCulture))
                .Append(Upper(this.CityCode)).Append(this.CheckInDate.ToDDMMMFormatString()).Append("-OUT").Append(this.CheckOutDate.ToDDMMMFormatString());
            AppendOptional(entry, "/P-", this.PropertyId);
            AppendOptional(entry, "/H-", this.HotelName);
            AppendOptional(entry, "/R-", this.RateCode);
            AppendOptional(entry, "/CF-", this.ConfirmationNumber);
            return entry.ToString();
        }

        internal static void AppendOptional(StringBuilder entry, string field, string value)
        {
            // Blank values are skipped entirely, so no empty field tag is written.
            if (Upper(value).Length > 0)
            {
                entry.Append(field).Append(Upper(value));
            }
        }
    }
}
