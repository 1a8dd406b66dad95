/*
 * Reporting record for one booking. It holds locators, issue and hold data, payment, totals and
 * child collections for ancillaries, per-passenger-type fares, segments, passengers and ticket
 * links. Two read-only properties derive values: IsRailBooking checks the segments' rail vendor
 * codes, and GDSCodeValue turns the stored GDSCode into a Gds member name. Child collections stay
 * null until assigned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Fenvato.Smartpoint.Enterprise.LocalModels.Reporting.Models
{
    public class ReportingBookingModel: BaseEntityModel
    {
        public bool ViewTicket { get; set; }
        public bool ResendTicket { get; set; }
        public string GDSLocator { get; set; }
        public int GDSCode { get; set; }
        public string ProviderCode { get; set; }
        public string ProviderLocator { get; set; }
        /// <summary>
        /// Required with empty strings allowed: validation fails on null but passes "".
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        public string VendorLocator { get; set; }
        public int NumberOfPassengers { get; set; }
        public string PseudoCityCode { get; set; }
        public string TenantIdentifier { get; set; }
        [Required(AllowEmptyStrings = true)]
        public string FulfillmentId { get; set; }
        public string FulfillmentType { get; set; }
        [Required(AllowEmptyStrings = true)]
        public string DateOfIssue { get; set; }
        public string TimeOfIssue { get; set; }
        public string Status { get; set; }
        [Required(AllowEmptyStrings = true)]
        public string OnHoldDate { get; set; }
        public string PaymentId { get; set; }
        public string PaymentType { get; set; }
        public bool RoundTrip { get; set; }
        public string TravelCounsellor { get; set; }
        /// <summary>
        /// Totals are decimal, so base, tax and total amounts keep exact decimal digits.
        /// </summary>
        public decimal TotalBaseFareAmt { get; set; }
        public decimal TotalTaxAmt { get; set; }
        public decimal TotalAmount { get; set; }
        public string Currency { get; set; }
        public bool IsRailBooking
        {
            get
            {          
                // A null segment collection, or an empty one where Any finds nothing, falls
                // through to true.
                if (BookingSegments != null)
                {
                    // Segments with rail vendor codes "X" and "" return false, since one empty
                    // code is enough.
                    if (BookingSegments.Any(x => string.IsNullOrEmpty(x.RailVendorCode)))
                    {
                        return false;
                    }
                }              
                return true;
            }
        }

        /// <summary>
        /// Returns the Gds member name for GDSCode, so 1 gives "Elsavan" and 9998 gives "All". An
        /// unmatched code returns an empty string.
        /// </summary>
        public string GDSCodeValue 
        {
            get
            {               
                // Scans every Gds value and compares its integer to GDSCode, returning the first
                // match.
                foreach (var item in Enum.GetValues(typeof(Enums.Gds)))
                {
                    if ((int)item == GDSCode)
                    {
                        return item.ToString();                      
                    }
                }               
                return string.Empty;
            } 
        }


        public string Route { get; set; }
        /// <summary>
        /// Each child collection is null unless assigned, so readers need a null check before
        /// enumerating.
        /// </summary>
        public ICollection<BookingAncilliariesModel> BookingAncilliaries { get; set; }
        public ICollection<PerPTCFareModel> PerPTCFare { get; set; }
        public ICollection<BookingSegmentsModel> BookingSegments { get; set; }
        public ICollection<BookingPassengersModel> BookingPassengers { get; set; }
        public ICollection<TicketLinksModel> TicketLinks { get; set; }
        
    }
}
