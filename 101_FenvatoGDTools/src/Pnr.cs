using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Fenvato.GDTools
{
    /// <summary>
    /// A booking (PNR) as the desktop returns it: record locator, passengers (Psgr), air
    /// segments (AirSeg), OSIs, itinerary remarks (ItinRmk), review booking items (RevBook), the
    /// form of payment (FOP) and, when asked for, the filed fares (FiledFare).
    /// </summary>
    public class PNR
    {
        public PNR(XmlNode pnrNode, bool includeFiledFares)
        {
            RecordLocator = Utilities.GetChildNodeText(pnrNode, "RecLoc");
            Passengers = new List<Passenger>();
            foreach (XmlNode node in pnrNode.SelectNodes("Psgr"))
                Passengers.Add(new Passenger(node));
            AirSegments = new List<AirSegment>();
            foreach (XmlNode node in pnrNode.SelectNodes("AirSeg"))
                AirSegments.Add(new AirSegment(node));
            OSIs = new List<OSI>();
            foreach (XmlNode node in pnrNode.SelectNodes("OSI"))
                OSIs.Add(new OSI(node));
            ItineraryRemarks = new List<ItineraryRemark>();
            foreach (XmlNode node in pnrNode.SelectNodes("ItinRmk"))
                ItineraryRemarks.Add(new ItineraryRemark(node));
            ReviewBookingItems = new List<ReviewBookingItem>();
            foreach (XmlNode node in pnrNode.SelectNodes("RevBook"))
                ReviewBookingItems.Add(new ReviewBookingItem(node));
            XmlNode fopNode = pnrNode.SelectSingleNode("FOP");
            if (fopNode != null)
                FormOfPayment = new FOP(fopNode);
            if (includeFiledFares)
            {
                FiledFares = new List<FiledFare>();
                foreach (XmlNode node in pnrNode.SelectNodes("FiledFare"))
                    FiledFares.Add(new FiledFare(node));
            }
        }

        public string RecordLocator { get; private set; }
        /// <summary>In name order: passenger n is Passengers[n - 1].</summary>
        public List<Passenger> Passengers { get; private set; }
        public List<AirSegment> AirSegments { get; private set; }
        public List<OSI> OSIs { get; private set; }
        public List<ItineraryRemark> ItineraryRemarks { get; private set; }
        public List<ReviewBookingItem> ReviewBookingItems { get; private set; }
        /// <summary>Null unless the booking was read with its filed fares.</summary>
        public List<FiledFare> FiledFares { get; private set; }
        /// <summary>Null when the booking has no form of payment.</summary>
        public FOP FormOfPayment { get; private set; }
    }

    /// <summary>A passenger name: numbers as the host gives them (AbsNameNum, LNameNum, FNameNum), names and type code.</summary>
    public class Passenger
    {
        public Passenger(XmlNode node)
        {
            AbsoluteNameNumber = Number(Utilities.GetChildNodeText(node, "AbsNameNum"));
            LastNameNumber = Number(Utilities.GetChildNodeText(node, "LNameNum"));
            FirstNameNumber = Number(Utilities.GetChildNodeText(node, "FNameNum"));
            LastName = Utilities.GetChildNodeText(node, "LName");
            FirstName = Utilities.GetChildNodeText(node, "FName");
            Type = Utilities.GetChildNodeText(node, "PTC");
        }

        public int AbsoluteNameNumber { get; set; }
        public int LastNameNumber { get; set; }
        public int FirstNameNumber { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        /// <summary>Passenger type code, for example ADT.</summary>
        public string Type { get; set; }

        private static int Number(string text)
        {
            int number;
            return int.TryParse(text, out number) ? number : 0;
        }
    }

    /// <summary>A booked segment: its kind, number (SegNum) and status code (Status).</summary>
    public abstract class Segment
    {
        protected Segment(SegmentType type, XmlNode node)
        {
            Type = type;
            int number;
            if (int.TryParse(Utilities.GetChildNodeText(node, "SegNum"), out number))
                SegmentNumber = number;
            StatusCode = Utilities.GetChildNodeText(node, "Status");
        }

        public SegmentType Type { get; private set; }
        public int SegmentNumber { get; set; }
        public string StatusCode { get; set; }

        /// <summary>DateTime.MinValue where the segment has no dates.</summary>
        public virtual DateTime GetStartDate()
        {
            return DateTime.MinValue;
        }

        public virtual DateTime GetEndDate()
        {
            return DateTime.MinValue;
        }
    }

    /// <summary>
    /// A flight segment: carrier (AirV), flight number (FltNum), booking class (BIC), airports
    /// (StartAirp, EndAirp), departure date (StartDt, YYYYMMDD), times (StartTm, EndTm, HHMM),
    /// days the arrival falls after the departure (DayChg) and the flown indicator (FltFlownInd).
    /// </summary>
    public class AirSegment : Segment
    {
        public AirSegment(XmlNode node) : base(SegmentType.Air, node)
        {
            Vendor = Utilities.GetChildNodeText(node, "AirV");
            FlightNumber = Utilities.GetChildNodeText(node, "FltNum");
            BIC = Utilities.GetChildNodeText(node, "BIC");
            StartDateString = Utilities.GetChildNodeText(node, "StartDt");
            StartAirport = Utilities.GetChildNodeText(node, "StartAirp");
            EndAirport = Utilities.GetChildNodeText(node, "EndAirp");
            FltFlownInd = Utilities.GetChildNodeText(node, "FltFlownInd");

            string startTime = Utilities.GetChildNodeText(node, "StartTm");
            string endTime = Utilities.GetChildNodeText(node, "EndTm");
            int dayChange;
            int.TryParse(Utilities.GetChildNodeText(node, "DayChg"), out dayChange);
            StartDateTime = Utilities.GetDateTime(StartDateString, startTime);
            EndDateTime = Utilities.GetDateTime(StartDateString, endTime).AddDays(dayChange);
        }

        public string Vendor { get; set; }
        public string FlightNumber { get; set; }
        public string BIC { get; set; }
        /// <summary>Departure date as the host gives it (YYYYMMDD).</summary>
        public string StartDateString { get; set; }
        public string StartAirport { get; set; }
        public string EndAirport { get; set; }
        /// <summary>"Y" once the flight has been flown.</summary>
        public string FltFlownInd { get; set; }
        public DateTime StartDateTime { get; private set; }
        public DateTime EndDateTime { get; private set; }

        /// <summary>Departure time as HH:MM.</summary>
        public string StartTime
        {
            get { return StartDateTime.ToString("HH:mm", CultureInfo.InvariantCulture); }
        }

        /// <summary>Arrival time as HH:MM.</summary>
        public string EndTime
        {
            get { return EndDateTime.ToString("HH:mm", CultureInfo.InvariantCulture); }
        }

        public override DateTime GetStartDate()
        {
            return StartDateTime.Date;
        }

        public override DateTime GetEndDate()
        {
            return EndDateTime.Date;
        }
    }

    /// <summary>
    /// A filed fare of a booking: its number (FareNum), the passengers (PsgrAry/AbsNameNum) and
    /// segments (SegAry/SegNum) it covers, its currencies and amounts, fare basis codes, ticket
    /// records and forms of payment (one per passenger, in passenger order).
    /// </summary>
    public class FiledFare
    {
        public FiledFare(XmlNode node)
        {
            FareNumber = Convert.ToInt32(Utilities.GetChildNodeText(node, "FareNum"));
            AssociatedPassengers = new SortedList<int, int>();
            foreach (XmlNode number in node.SelectNodes("PsgrAry/AbsNameNum"))
                AssociatedPassengers[Convert.ToInt32(number.InnerText)] = Convert.ToInt32(number.InnerText);
            AssociatedSegments = new SortedList<int, int>();
            foreach (XmlNode number in node.SelectNodes("SegAry/SegNum"))
                AssociatedSegments[Convert.ToInt32(number.InnerText)] = Convert.ToInt32(number.InnerText);
            BaseFareCurrency = Utilities.GetChildNodeText(node, "BaseFareCurrency");
            TotalFareCurrency = Utilities.GetChildNodeText(node, "TotalCurrency");
            EquivFareCurrency = Utilities.GetChildNodeText(node, "EquivCurrency");
            EquivFareAmount = Utilities.GetChildNodeText(node, "EquivAmt");
            TotalTax = Utilities.GetChildNodeText(node, "TotalTax");
            FareBasisList = new List<string>();
            foreach (XmlNode fareBasis in node.SelectNodes("FareBasisAry/FareBasis"))
                FareBasisList.Add(fareBasis.InnerText);
            TicketRecords = new List<TicketRecord>();
            foreach (XmlNode record in node.SelectNodes("TicketRecord"))
                TicketRecords.Add(new TicketRecord(record));
            FOPList = new List<FOP>();
            foreach (XmlNode fop in node.SelectNodes("FOP"))
                FOPList.Add(new FOP(fop));
        }

        public int FareNumber { get; private set; }
        /// <summary>Absolute name numbers of the passengers, in order (key and value alike).</summary>
        public SortedList<int, int> AssociatedPassengers { get; private set; }
        /// <summary>Segment numbers, in order (key and value alike).</summary>
        public SortedList<int, int> AssociatedSegments { get; private set; }
        public string BaseFareCurrency { get; private set; }
        public string TotalFareCurrency { get; private set; }
        public string EquivFareCurrency { get; private set; }
        public string EquivFareAmount { get; private set; }
        public string TotalTax { get; private set; }
        public List<string> FareBasisList { get; private set; }
        public List<TicketRecord> TicketRecords { get; private set; }
        public List<FOP> FOPList { get; private set; }
    }

    /// <summary>Tickets issued for one passenger of a filed fare (PsgrNum, TktNum).</summary>
    public class TicketRecord
    {
        public TicketRecord(XmlNode node)
        {
            PassengerNumber = Convert.ToInt32(Utilities.GetChildNodeText(node, "PsgrNum"));
            FirstTicketNumber = Utilities.GetChildNodeText(node, "TktNum");
        }

        public int PassengerNumber { get; private set; }
        public string FirstTicketNumber { get; private set; }
    }

    /// <summary>An electronic ticket as the host holds it: number and coupons (Coupon).</summary>
    public class ETicket
    {
        public ETicket(XmlNode node)
        {
            TicketNumber = Utilities.GetChildNodeText(node, "TktNum");
            Coupons = new List<ETicketCoupon>();
            foreach (XmlNode couponNode in node.SelectNodes("Coupon"))
            {
                ETicketCoupon coupon = new ETicketCoupon();
                coupon.CouponNumber = Convert.ToInt32(Utilities.GetChildNodeText(couponNode, "CpnNum"));
                coupon.CouponStatus = Utilities.GetChildNodeText(couponNode, "Status");
                coupon.Vendor = Utilities.GetChildNodeText(couponNode, "AirV");
                coupon.FlightNumber = Utilities.GetChildNodeText(couponNode, "FltNum");
                coupon.BookingClass = Utilities.GetChildNodeText(couponNode, "BIC");
                coupon.StartDateString = Utilities.GetChildNodeText(couponNode, "StartDt");
                coupon.StartAirport = Utilities.GetChildNodeText(couponNode, "StartAirp");
                coupon.EndAirport = Utilities.GetChildNodeText(couponNode, "EndAirp");
                coupon.StartTimeString = Utilities.GetChildNodeText(couponNode, "StartTm");
                coupon.FlightStatus = Utilities.GetChildNodeText(couponNode, "FltStatus");
                coupon.FareBasis = Utilities.GetChildNodeText(couponNode, "FareBasis");
                coupon.NotValidBefore = Utilities.GetChildNodeText(couponNode, "NVB");
                coupon.NotValidAfter = Utilities.GetChildNodeText(couponNode, "NVA");
                Coupons.Add(coupon);
            }
        }

        public string TicketNumber { get; private set; }
        public List<ETicketCoupon> Coupons { get; private set; }
    }

    /// <summary>A tax: country code and amount (Country, Amt).</summary>
    public class Tax
    {
        public Tax() { }

        public Tax(XmlNode node)
        {
            Country = Utilities.GetChildNodeText(node, "Country");
            Amount = Utilities.GetChildNodeText(node, "Amt");
        }

        public string Country { get; set; }
        public string Amount { get; set; }
    }

    /// <summary>
    /// A stored fare display (xmlDoc) and what Host.ParseStoredFare reads from it; the tables
    /// are keyed by fare breakdown (UniqueKey) unless said otherwise.
    /// </summary>
    public class StoredFareData
    {
        public XmlDocument xmlDoc;
        /// <summary>The host's error text; empty when the display was read.</summary>
        public string errorString = string.Empty;
        public string platingAirVendor = string.Empty;
        /// <summary>Key to List&lt;int&gt; of absolute name numbers.</summary>
        public Hashtable associatedPassengers = new Hashtable();
        /// <summary>Key to FareBreakdown.</summary>
        public Hashtable associatedFareBreakdowns = new Hashtable();
        /// <summary>Absolute name number (int) to fare type description.</summary>
        public Hashtable paxFareTypeDescription = new Hashtable();
        /// <summary>Absolute name number (as text) to fare guarantee code.</summary>
        public Hashtable fareGuaranteeCode = new Hashtable();
        public Hashtable fareConstructionText = new Hashtable();
        public Hashtable endorsementText = new Hashtable();
        /// <summary>Key to a Hashtable of segment number to baggage allowance.</summary>
        public Hashtable bagInfo = new Hashtable();
    }

    /// <summary>Amounts of one fare breakdown of a stored fare.</summary>
    public class FareBreakdown
    {
        public double baseFareAmount;
        public string baseFareCurrency = string.Empty;
        public double equivBaseFareAmount;
        public string equivCurrency = string.Empty;
        public double totalFareAmount;
        public string totalFareCurrency = string.Empty;
        public List<Tax> taxes = new List<Tax>();
    }

    /// <summary>One line of a client file.</summary>
    public class ClientFileLine
    {
        public int LineNumber { get; set; }
        public ClientFileLineMoveType MoveIndicator { get; set; }
        public int ClientIdentifier { get; set; }
        public string SecondaryIndicator { get; set; }
        public ClientFileLineDataType DataType { get; set; }
        public string Data { get; set; }
    }

    /// <summary>How a new client file is filed; the value is the indicator character the host takes.</summary>
    public enum ClientFileFormat
    {
        Locator = 'L',
        BAR = 'B',
        PAR = 'P'
    }

    public enum AuxiliarySegmentType
    {
        Hotel,
        Car,
        ATX,
        SUR,
        TUR,
        SVC
    }

    /// <summary>An optional field of a hotel segment: its ID and contents.</summary>
    public class OptionalField
    {
        public string Key;
        public string value;
    }

    /// <summary>Parsed description of a hotel, held by HotelSegment.HotelDescription.</summary>
    public class HotelLocation
    {
    }
}
