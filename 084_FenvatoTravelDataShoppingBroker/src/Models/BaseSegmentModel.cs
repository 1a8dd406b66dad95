using Fenvato.Smartpoint.Enterprise.Utilities;
using Fenvato.TravelData.ShoppingBroker.Models.Rail;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Fenvato.TravelData.ContentBroker.Models.Rail;

namespace Fenvato.TravelData.ShoppingBroker.Models
{
    /// <summary>
    /// Segment data shared by air and rail models; several getters derive values from
    /// Segment.Description.
    /// </summary>
    public class BaseSegmentModel
    {
        /// <summary>
        /// Matches text like "/S3L12" in the description; SegNum and LegNum may be empty, and then
        /// TryParse leaves 0.
        /// </summary>
        protected const string SegmentNumberRegex = @"(?:/S(?<SegNum>[0-9]*)L(?<LegNum>[0-9]*))";
        protected const string SegmentNumberGroup = "SegNum";
        protected const string LegNumberGroup = "LegNum";

        /// <summary>
        /// The operating company
        /// </summary>
        private DataModel operatingCompany;

        /// <summary>
        /// Not serialized; every getter that reads it falls back when it is null.
        /// </summary>
        [XmlIgnore]
        public OtherSegment Segment { get; set; }

        /// <summary>
        /// Gets or sets the id. (Should be the same used on ConnectionSolution)
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public string Id { get; set; }

        /// <summary>
        /// Gets the segment ids.
        /// </summary>
        /// <value>
        /// The segment ids.
        /// </value>
        public string SegmentIds
        {
            get
            {
                // Null when no Segment is attached, so callers must allow null.
                return Segment == null ? null : Segment.SegmentNumber.ToString();
            }
        }

        /// <summary>
        /// Gets or sets the rail segment RPH.
        /// </summary>
        /// <value>
        /// The rail segment RPH.
        /// </value>
        public string RailSegmentRPH { get; set; }

        /// <summary>
        /// Gets or sets the class code.
        /// </summary>
        /// <value>
        /// The class codes.
        /// </value>
        public List<RailClassModel> ClassCodes { get; set; }

        /// <summary>
        /// Gets or sets the co2 emissions.
        /// </summary>
        /// <value>
        /// The co2 emissions.
        /// </value>
        public float? Co2Emissions { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is open segment.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is open segment; otherwise, <c>false</c>.
        /// </value>
        public bool? OpenSegment { get; set; }

        public string OpenSegmentValue
        {
            get
            {
                // Null and false both give an empty string; only true gives the open-segment
                // marker.
                if (!OpenSegment.HasValue || OpenSegment.Value == false)
                    return string.Empty;

                return "TKD*O";
            }

        }
        /// <summary>
        /// Gets or sets the equipments.
        /// </summary>
        /// <value>
        /// The equipments.
        /// </value>
        public List<RailEquipmentModel> Equipment { get; set; }

        /// <summary>
        /// Gets the xml name of the equipment.
        /// </summary>
        /// <value>
        /// The name of the equipment.
        /// </value>
        public string EquipmentCode
        {
            get
            {
                // The first item alone decides the code; an empty or missing list gives an empty
                // string.
                if (Equipment == null || Equipment.FirstOrDefault() == null || Equipment.FirstOrDefault().Value == null)
                    return string.Empty;

                // Dashes become spaces and the result is cut to 15 characters, e.g.
                // "ICE-3-VELARO-XYZ1" (17) becomes "ICE 3 VELARO XY".
                return Equipment.FirstOrDefault().Value.Replace("-", " ").Substring(0, Equipment.FirstOrDefault().Value.Length > 15 ? 15 : Equipment.FirstOrDefault().Value.Length);
            }

        }

        /// <summary>
        /// Gets or sets the fulfillments.
        /// </summary>
        /// <value>
        /// The fulfillments.
        /// </value>
        public List<FulfillmentModel> Fulfillments { get; set; }

        /// <summary>
        /// Gets or sets the marketing company.
        /// </summary>
        /// <value>
        /// The marketing company.
        /// </value>
        public DataModel MarketingCompany { get; set; }

        /// <summary>
        /// Gets or sets the vendor messages has list.
        /// </summary>
        /// <value>
        /// The vendor messages.
        /// </value>
        public List<VendorMessagesModel> VendorMessages { get; set; }

        /// <summary>
        /// Gets or sets the transport code.
        /// </summary>
        /// <value>
        /// The transport code.
        /// </value>
        public string TransportCode { get; set; }
        /// <summary>
        /// Gets or sets the codeclass.
        /// </summary>
        /// <value>
        /// The codeclass.
        /// </value>
        public string CodeClass { get; set; }

        /// <summary>
        /// Gets or sets the arrival date.
        /// </summary>
        /// <value>
        /// The arrival date.
        /// </value>
        public DateTime Arrival { get; set; }

        /// <summary>
        /// Gets or sets the departure date.
        /// </summary>
        /// <value>
        /// The departure date.
        /// </value>
        public DateTime Departure { get; set; }

        /// <summary>
        /// Gets or sets the destination.
        /// </summary>
        /// <value>
        /// The destination.
        /// </value>
        public LocationModel Destination { get; set; }

        /// <summary>
        /// Gets or sets the duration.
        /// </summary>
        /// <value>
        /// The duration.
        /// </value>
        public ulong Duration { get; set; }

        /// <summary>
        /// Gets or sets the origin.
        /// </summary>
        /// <value>
        /// The origin.
        /// </value>
        public LocationModel Origin { get; set; }

        /// <summary>
        /// Gets or sets the place allocations.
        /// </summary>
        /// <value>
        /// The place allocations.
        /// </value>
        public List<PlaceAllocation> PlaceAllocations { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }

        public string CabinClassCode { get; set; }

        public string CabinClassName
        {
            get
            {
                // A null or empty ClassCodes list gives an empty string.
                if (ClassCodes == null || !ClassCodes.Any())
                    return string.Empty;

                // CodeClass, when set, takes priority over the first class code.
                if (string.IsNullOrEmpty(this.CodeClass))
                    return GetCabinClassDescription(ClassCodes.First().ClassValue);
                else
                    return GetCabinClassDescription(this.CodeClass);
            }
        }

        /// <summary>
        /// Gets or sets the tickets.
        /// </summary>
        /// <value>
        /// The tickets.
        /// </value>
        public List<SegmentTicket> Tickets { get; set; }

        /// <summary>
        /// Gets or sets the ticketing branch.
        /// </summary>
        /// <value>
        /// The ticketing branch.
        /// </value>
        public string TicketingBranch { get; set; }

        /// <summary>
        /// Gets or sets the amount to be set for the segment.
        /// </summary>
        /// <value>
        /// The segment amount.
        /// </value>
        public double SegmentAmount { get; set; }

        public string DepartureUICode
        {
            get
            {
                // A missing origin or "UNKNOWN" id becomes eight zeros, so the code is always
                // present.
                if (Origin == null
                    || Origin.Id == null
                    || Origin.Id.Equals("UNKNOWN", StringComparison.InvariantCultureIgnoreCase))

                    return "00000000";

                return Origin.Id;
            }
        }

        public string DestinationUICode
        {
            get
            {
                // Same fallback as DepartureUICode, here for the destination.
                if (Destination == null
                    || Destination.Id == null
                    || Destination.Id.Equals("UNKNOWN", StringComparison.InvariantCultureIgnoreCase))

                    return "00000000";

                return Destination.Id;
            }
        }

        public string SegmentKey
        {
            get
            {
                // Takes the third slash field, e.g. "A/B/KEY/C" gives "KEY"; with fewer than three
                // fields it returns null.
                if (Segment != null
                    && !string.IsNullOrWhiteSpace(Segment.Description)
                    && Segment.Description.Split('/').Count() > 2)

                    return Segment.Description.Split('/')[2];

                return null;
            }
        }

        public string RemarkKey { get; set; }
       
        /// <summary>
        /// Gets or sets the operating company.
        /// </summary>
        /// <value>
        /// The operating company.
        /// </value>
        public DataModel OperatingCompany
        {
            get
            {
                // The getter changes the stored Id. A first read turns "12.ROP" into "0012". Later
                // reads no longer contain ".ROP", so it runs only once.
                if (operatingCompany != null && !string.IsNullOrEmpty(operatingCompany.Id) && operatingCompany.Id.Contains(".ROP"))
                {
                    //THROP is a funny thing that can come from a 3T. We want the numeric part of the provider and append leading zeros
                    operatingCompany.Id = operatingCompany.Id.Replace(".ROP", string.Empty);
                    int opCoNum = 0;
                    // A non-numeric rest leaves 0 and gives "0000".
                    Int32.TryParse(operatingCompany.Id, out opCoNum);
                    operatingCompany.Id = opCoNum.ToString("#0000");
                }
                return operatingCompany;
            }
            set
            {
                operatingCompany = value;
            }
        }

        /// <summary>
        /// Gets the service request token to be sent to the provider.
        /// </summary>
        /// <value>
        /// The service request.
        /// </value>
        public string ServiceRequest
        {
            get
            {
                return string.Empty;
            }
        }

        public string LegNumber
        {
            get
            {
                // Zero-padded to two digits, e.g. leg 3 gives "03"; no match gives "00".
                return GetLegNumberBySegmentDescription().ToString("00");
            }
        }

        public string SegmentNumber
        {
            get
            {
                // Same as LegNumber, for the segment group, e.g. "/S7L1" gives "07".
                return GetSegNumberBySegmentDescription().ToString("00");
            }
        }

        public string Status { get; set; }

        private int GetSegNumberBySegmentDescription()
        {
            int segNumber = 0;

            if (Segment != null && !string.IsNullOrWhiteSpace(Segment.Description))
            {
                var match = Regex.Match(Segment.Description, SegmentNumberRegex, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

                if(match.Success)
                    int.TryParse(match.Groups[SegmentNumberGroup].Value, out segNumber);
            }

            return segNumber;
        }

        private int GetLegNumberBySegmentDescription()
        {
            int legNumber = 0;

            if (Segment != null && !string.IsNullOrWhiteSpace(Segment.Description))
            {
                var match = Regex.Match(Segment.Description, SegmentNumberRegex, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

                if (match.Success)
                    int.TryParse(match.Groups[LegNumberGroup].Value, out legNumber);
            }

            return legNumber;
        }

        private string GetCabinClassDescription(string cabinCode)
        {
            string cabinDescription = string.Empty;

            // Throws on a null code; unknown codes give an empty string.
            switch (cabinCode.Trim())
            {
                case "1.SEG":
                    cabinDescription = "FIRST";
                    break;
                case "2.SEG":
                    cabinDescription = "SECOND";
                    break;
                case "3.SEG":
                    cabinDescription = "BUSINESS";
                    break;
                default:
                    break;
            }

            return cabinDescription;
        }

        public object Clone()
        {
            // Shallow copy: lists, Segment and the company models stay shared with the original.
            return this.MemberwiseClone();
        }
    }
}
