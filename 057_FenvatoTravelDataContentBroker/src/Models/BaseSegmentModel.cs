/*
 * Describes one rail segment and derives formatted values from it. The wrapped segment's
 * description is parsed for segment and leg numbers and a key, and station ids fall back to an
 * eight-zero code. Cabin, equipment and operating company values are normalized when read. Most
 * derived properties are recomputed on every get, so setting Segment, Origin, Destination,
 * ClassCodes, CodeClass or Equipment changes their output at once. The OperatingCompany getter
 * differs, since it rewrites the stored object in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

using Fenvato.TravelData.ContentBroker.Models.Rail;

namespace Fenvato.TravelData.ContentBroker.Models
{
    public class BaseSegmentModel
    {
        /// <summary>
        /// Matches "/S" plus digits and "L" plus digits anywhere in the text, and either digit
        /// group may be empty; for example "/S3L12" yields SegNum "3" and LegNum "12".
        /// </summary>
        protected const string SegmentNumberRegex = @"(?:/S(?<SegNum>[0-9]*)L(?<LegNum>[0-9]*))";
        protected const string SegmentNumberGroup = "SegNum";
        protected const string LegNumberGroup = "LegNum";

        /// <summary>
        /// Backing field for OperatingCompany; it holds the assigned reference, so the getter's
        /// normalization alters that same DataModel object.
        /// </summary>
        private DataModel operatingCompany;

        /// <summary>
        /// Get internal segment
        /// </summary>
        [XmlIgnore]
        public OtherSegment Segment { get; set; }

        /// <summary>
        /// Identifier
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// String SegmentIds of segment
        /// </summary>
        public string SegmentIds
        {
            get
            {
                // Null when no Segment is set; otherwise the segment's SegmentNumber as text.
                return this.Segment == null ? null : this.Segment.SegmentNumber.ToString();
            }
        }

        /// <summary>
        /// RailSegmentRPH value
        /// </summary>
        public string RailSegmentRPH { get; set; }

        /// <summary>
        /// ClassCodes[]
        /// </summary>
        public List<RailClassModel> ClassCodes { get; set; }

        /// <summary>
        /// Co2Emissions
        /// </summary>
        public float? Co2Emissions { get; set; }

        /// <summary>
        /// OpenSegment
        /// </summary>
        public bool? OpenSegment { get; set; }

        /// <summary>
        /// Get the OpenSegment value
        /// </summary>
        public string OpenSegmentValue
        {
            get
            {
                // A null OpenSegment counts as false, so the code is returned only when the flag
                // is explicitly true.
                if (this.OpenSegment.HasValue && this.OpenSegment.Value)
                {
                    return "TKD*O";
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Equipment[]
        /// </summary>
        public List<RailEquipmentModel> Equipment { get; set; }

        /// <summary>
        /// RailEquipment that is formatted to fit into the SSRT element.  This formatting is consistent with Elsavan.
        /// </summary>
        public string EquipmentCode
        {
            get
            {
                // Only the first equipment entry is used; no entries, or a first entry without a
                // Value, give an empty string.
                if (this.Equipment == null || this.Equipment.Count == 0 || this.Equipment.FirstOrDefault().Value == null)
                {
                    return string.Empty;
                }

                // Hyphens become spaces, which keeps the length, and the text is then cut to at
                // most 15 characters; for example "AB-CD" gives "AB CD", and a 20-character value
                // keeps its first 15.
                return this.Equipment.FirstOrDefault().Value.Replace("-", " ").Substring(0, this.Equipment.FirstOrDefault().Value.Length > 15 ? 15 : this.Equipment.FirstOrDefault().Value.Length);
            }
        }

        /// <summary>
        /// Fulfillment[]
        /// </summary>
        public List<FulfillmentModel> Fulfillments { get; set; }

        /// <summary>
        /// MarketingCompany[]
        /// </summary>
        public DataModel MarketingCompany { get; set; }

        /// <summary>
        /// Vendor messages associated
        /// </summary>
        public List<VendorMessagesModel> VendorMessages { get; set; }

        /// <summary>
        /// Code for transport
        /// </summary>
        public string TransportCode { get; set; }

        public string CodeClass { get; set; }

        public DateTime Arrival { get; set; }

        public DateTime Departure { get; set; }

        public LocationModel Destination { get; set; }

        /// <summary>
        /// The duration in minutes of the train journey;
        /// Duration between the departure and arrival of the train
        /// </summary>
        public ulong Duration { get; set; }

        public LocationModel Origin { get; set; }

        public List<PlaceAllocation> PlaceAllocations { get; set; }

        public string Description { get; set; }

        public string CabinClassCode { get; set; }

        public string CabinClassName
        {
            get
            {
                // Without class codes the name is empty, even when CodeClass is set.
                if (this.ClassCodes == null || this.ClassCodes.Any() == false)
                {
                    return string.Empty;
                }

                else if (string.IsNullOrEmpty(this.CodeClass))
                {
                    // CodeClass takes priority; only when it is null or empty is the first class
                    // code's ClassValue mapped instead.
                    return this.GetCabinClassDescription(this.ClassCodes.First().ClassValue);
                }

                else
                {
                    return this.GetCabinClassDescription(this.CodeClass);
                }
            }
        }

        public List<SegmentTicket> Tickets { get; set; }

        public string TicketingBranch { get; set; }

        public double SegmentAmount { get; set; }
        public string DepartureUICode
        {
            get
            {
                // A null origin, a null id or "UNKNOWN" in any letter case all give the eight-zero
                // code; any other id is returned unchanged.
                if (Origin == null ||
                    Origin.Id == null ||
                    Origin.Id.Equals("UNKNOWN", StringComparison.InvariantCultureIgnoreCase) == true)
                {
                    return "00000000";
                }

                return Origin.Id;
            }
        }

        public string DestinationUICode
        {
            get
            {
                // Same fallback as DepartureUICode, applied to Destination.
                if (Destination == null ||
                    Destination.Id == null ||
                    Destination.Id.Equals("UNKNOWN", StringComparison.InvariantCultureIgnoreCase) == true)
                {
                    return "00000000";
                }

                return Destination.Id;
            }
        }

        public string SegmentKey
        {
            get
            {
                // Returns the third '/'-separated field of the segment description, e.g. "A/B/C/D"
                // gives "C"; no segment, a blank description or fewer than three fields give null.
                if (this.Segment != null && !string.IsNullOrWhiteSpace(this.Segment.Description) &&
                    this.Segment.Description.Split(new char[] { '/' }).Count() > 2)
                {
                    return this.Segment.Description.Split('/')[2];
                }

                return null;
            }
        }

        public string RemarkKey { get; set; }

        /// <summary>
        /// OperatingCompany
        /// </summary>
        public DataModel OperatingCompany
        {
            get
            {
                // Every ".ROP" is removed and the rest reformatted as a number of at least four
                // digits, e.g. "12.ROP" becomes "0012"; a remainder that is not an integer becomes
                // "0000". The stored Id is overwritten, so the conversion happens on the first
                // read and later reads see the converted value.
                if (this.operatingCompany != null && !string.IsNullOrEmpty(this.operatingCompany.Id) && this.operatingCompany.Id.Contains(".ROP"))
                {
                    this.operatingCompany.Id = this.operatingCompany.Id.Replace(".ROP", string.Empty);
                    int airlineCode = 0;
                    int.TryParse(this.operatingCompany.Id, out airlineCode);

                    // "#0000" pads to at least four digits; longer numbers keep every digit, so
                    // 12345 stays "12345".
                    this.operatingCompany.Id = airlineCode.ToString("#0000");
                }

                return this.operatingCompany;
            }

            set
            {
                this.operatingCompany = value;
            }
        }

        public string ServiceRequest
        {
            get
            {
                // Always an empty string, whatever the segment holds.
                return string.Empty;
            }
        }

        public string LegNumber
        {
            get
            {
                // Formats with at least two digits, so leg 1 gives "01"; a missing or unparseable
                // leg number gives "00".
                return this.GetLegNumberBySegmentDescription().ToString("00");
            }
        }

        public string SegmentNumber
        {
            get
            {
                // Segment 3 gives "03"; a missing or unparseable segment number gives "00".
                return this.GetSegNumberBySegmentDescription().ToString("00");
            }
        }

        public string Status { get; set; }

        private int GetSegNumberBySegmentDescription()
        {
            var segmentNumber = 0;
            // The result stays 0 when there is no segment or description, no match, an empty
            // SegNum group, or digits too large for an int.
            if (this.Segment != null && !string.IsNullOrWhiteSpace(this.Segment.Description))
            {
                var match = Regex.Match(this.Segment.Description, BaseSegmentModel.SegmentNumberRegex, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
                if (match.Success)
                {
                    int.TryParse(match.Groups[BaseSegmentModel.SegmentNumberGroup].Value, out segmentNumber);
                }
            }

            return segmentNumber;
        }

        private int GetLegNumberBySegmentDescription()
        {
            var legNumber = 0;
            // Same parsing as the segment number, but reads the LegNum group, with the same zero
            // result on failure.
            if (this.Segment != null && !string.IsNullOrWhiteSpace(this.Segment.Description))
            {
                var match = Regex.Match(this.Segment.Description, BaseSegmentModel.SegmentNumberRegex, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
                if (match.Success)
                {
                    int.TryParse(match.Groups[BaseSegmentModel.LegNumberGroup].Value, out legNumber);
                }
            }

            return legNumber;
        }

        private string GetCabinClassDescription(string cabinCode)
        {
            string className = string.Empty;

            // The match is case-sensitive after trimming surrounding spaces; any code other than
            // the three listed gives an empty name.
            switch (cabinCode.Trim())
            {
                case "1.SEG":
                    {
                        className = "FIRST";
                    }

                    break;
                case "2.SEG":
                    {
                        className = "SECOND";
                    }

                    break;
                case "3.SEG":
                    {
                        className = "BUSINESS";
                    }

                    break;
            }

            return className;
        }

        public object Clone()
        {
            // MemberwiseClone makes a shallow copy, so lists, Segment, Origin, Destination and the
            // operating company object are shared with the original.
            return this.MemberwiseClone();
        }
    }
}
