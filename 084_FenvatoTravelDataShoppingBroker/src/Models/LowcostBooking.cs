/*
 * Holds a low-cost booking for display. Stored fields come straight from their setters, while most
 * display values are computed on each read from the Segments and Passengers lists. Assigning
 * Segments also sets VendorName from the first segment's carrier code, so an explicit VendorName
 * must be set after Segments to survive. Icons, first travel date, origin, destination, names and
 * itinerary read the first segment or passenger and fall back to empty values when the lists are
 * null or empty.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fenvato.Smartpoint.Enterprise.Utilities;
using Fenvato.TravelData.ShoppingBroker.Helpers;
using ContentConfigurationHelper = Fenvato.TravelData.ContentBroker.Helpers.ContentConfigurationHelper;

#endregion

namespace Fenvato.TravelData.ShoppingBroker.Models
{
    public class LowcostBooking
    {
        /// <summary>
        /// Starts as an empty list, so a booking built without assigning Segments reads as having
        /// no segments and leaves VendorName untouched.
        /// </summary>
        private List<LowcostSegment> _Segments = new List<LowcostSegment>();
        private string imageEyeUrl = "../Styles/Images/Eye_16.png";
        private string imageMailUrl = "../Styles/Images/Mail_16.png";

        public string ImageEyeUrl
        {
            get
            {
                // Clears the path when there are segments and either none carries a ticket link or
                // Status is Void, compared without case. Status is read only when some segment has
                // a link. The field itself is overwritten, so once cleared the getter keeps
                // returning empty until the setter assigns a new path.
                if (Segments != null && Segments.Any() && (Segments.FirstOrDefault(s => !string.IsNullOrEmpty(s.TicketLink)) == null ||
                    Status.Equals("Void", StringComparison.InvariantCultureIgnoreCase)))
                {
                    imageEyeUrl = string.Empty;
                }

                return imageEyeUrl;
            }
            set { imageEyeUrl = value; }
        }

        public string ImageMailUrl
        {
            get
            {
                var mailImageUrl = string.Empty;

                // Returns the mail icon path only when provider name, vendor locator and vendor
                // name are all non-empty and Status is not Void; otherwise it returns the empty
                // string.
                if (!string.IsNullOrEmpty(ProviderName) && !string.IsNullOrEmpty(VendorLocator)
                    && !string.IsNullOrEmpty(VendorName) && !Status.Equals("Void", StringComparison.InvariantCultureIgnoreCase))
                    mailImageUrl = "../Styles/Images/Mail_16.png";

                return mailImageUrl;
            }
        }

        public int Id { get; set; }

        public string ElsavanLocator { get; set; }

        public string ProviderName { get; set; }

        public string VendorName { get; set; }

        public string ProviderLocator { get; set; }

        public string VendorLocator { get; set; }

        public string FulfillmentType { get; set; }

        public string PaymentType { get; set; }

        public DateTime DateFirstTravel
        {
            get
            {
                var dateToReturn = DateTime.MinValue;
                // Parses the first segment's StartDate in yyyyMMdd form. No segments, or a string
                // that does not match, leaves DateTime.MinValue.
                if (Segments != null && Segments.Any())
                    DateTime.TryParseExact(Segments.FirstOrDefault().StartDate, "yyyyMMdd", null, DateTimeStyles.None,
                        out dateToReturn);
                return dateToReturn;
            }
        }

        public DateTime DateOfIssue { get; set; }

        public double BaseFareAmt { get; set; }

        public double TaxAmt { get; set; }

        public string TotalAmount { get; set; }

        public string Status { get; set; }

        public string PaxLastName
        {
            get
            {
                return Passengers == null || !Passengers.Any() ? string.Empty : Passengers.FirstOrDefault().LastName;
            }
        }

        public string PaxFirstName
        {
            get
            {
                return Passengers == null || !Passengers.Any() ? string.Empty : Passengers.FirstOrDefault().FirstName;
            }
        }

        public List<LowcostPax> Passengers { get; set; }

        public List<LowcostSegment> Segments
        {
            get { return _Segments; }
            set
            {
                _Segments = value;
                // When the new list has items, VendorName becomes the configured rail carrier
                // description for the first segment's AirVendor, with code BN mapped to BENE
                // instead. A null or empty list leaves VendorName as it was.
                if (_Segments != null && _Segments.Count > 0)
                {
                    var vendorName = _Segments.Any() ? ContentConfigurationHelper.GetRailCarrierDescriptionByCode(this._Segments.FirstOrDefault().AirVendor) : "";
                    if (_Segments.FirstOrDefault().AirVendor.Equals("BN")) vendorName = "BENE";
                    this.VendorName = vendorName;
                }
            }
        }

        public string Origin
        {
            get
            {
                if (Segments == null || Segments.Count() <= 0)
                {
                    return string.Empty;
                }

                return Segments.FirstOrDefault().StartPoint;
            }
        }

        public string Destination
        {
            get
            {
                if (Segments == null || Segments.Count() <= 0)
                {
                    return string.Empty;
                }

                // Uses the first segment's end point, so for segments A to B then B to C it
                // returns B.
                return Segments.FirstOrDefault().EndPoint;
            }
        }

        public int NumPax
        {
            get
            {
                if (Passengers == null || Passengers.Count() <= 0)
                {
                    return 0;
                }

                return Passengers.Count();
            }
        }

        public bool IsCancelled
        {
            // Hard-coded: no booking is reported as cancelled.
            get { return false; }
        }

        public string OnHoldDate { get; set; }

        //for display in ui...
        public string Itinerary
        {
            get
            {
                var it = GetItineraryDescription();
                // Caps the text at 30 characters: a 35-character description becomes its first 27
                // characters plus three dots.
                if (it.Length > 30) return it.Substring(0, 27) + "...";
                return it;
            }
        }

        public string ItineraryTooltip
        {
            get { return GetItineraryDescription(); }
        }

        private string GetItineraryDescription()
        {
            var itinerary = string.Empty;
            if (Segments != null && Segments.Any())
            {
                // Each segment adds '>destination' when the text already ends with its origin, and
                // '>origin>destination' otherwise, so contiguous legs share a point. PAR to LYS
                // then LYS to NCE builds >PAR>LYS>NCE.
                foreach (var segment in Segments)
                {
                    var origin = segment.StartPoint;
                    var destination = segment.EndPoint;

                    if (origin != null && itinerary.EndsWith(origin)) itinerary = itinerary + ">" + destination;
                    else itinerary = itinerary + ">" + origin + ">" + destination;
                }
            }

            if (!string.IsNullOrWhiteSpace(itinerary))
            {
                // Drops the leading '>', lowercases, then title-cases with the current culture,
                // turning >PAR>LYS>NCE into Par>Lys>Nce.
                return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(itinerary.Remove(0, 1).ToLower());
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
