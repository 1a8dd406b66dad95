/*
 * Pure property holder for one data rule's fare-query switches, vendor lists and booking flags.
 * The Vendor alias points at the rail request Vendor type, so all six lists share that type.
 * Nothing in the class fills or checks these values. The lists start as null rather than empty, so
 * callers must test for null before iterating.
 */
using System.Collections.Generic;
using Vendor = Fenvato.TravelData.ContentBroker.Models.Rail.Request.Vendor;

namespace Fenvato.TravelData.ContentBroker.Models
{
    /// <summary>
    /// DataRule models an xml element from the ContentProviderDetails.xml file and serves
    /// to hide this XmlElement as well as to centralize some business rules. 
    /// </summary>    
    public class DataRule
    {
        public int RuleId { get; set; }

        public string RuleDescription { get; set; }

        /// <summary>
        /// Typed as a string rather than a bool, so any value passes through uninterpreted.
        /// </summary>
        public string UseForeignPcc { get; set; }

        public bool QueryPrivateFares { get; set; }

        public bool QueryPublishedFares { get; set; }

        public bool QueryTourPtc { get; set; }

        public bool QueryLcc { get; set; }

        public bool QueryNetFares { get; set; }

        public bool QueryOriginalRequest { get; set; }

        /// <summary>
        /// Separate preferred, included and excluded lists exist for regular and for low-cost
        /// vendors. The class applies no rule about overlaps between them.
        /// </summary>
        public List<Vendor> PreferredVendors { get; set; }

        public List<Vendor> IncludedVendors { get; set; }

        public List<Vendor> ExcludedVendors { get; set; }

        public List<Vendor> LowcostPreferredVendors { get; set; }

        public List<Vendor> LowcostIncludedVendors { get; set; }

        public List<Vendor> LowcostExcludedVendors { get; set; }

        public bool SmartFee { get; set; }

        public bool DocInPNR { get; set; }

        public bool EditNonHostPNR { get; set; }

        public bool DocInPNRNonHost { get; set; }

        public bool AutomaticZfs { get; set; }
    }
}
