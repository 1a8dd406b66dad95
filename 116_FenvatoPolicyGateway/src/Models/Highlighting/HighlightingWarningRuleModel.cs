/*
 * Warning rule aimed at a country, city or vendor, with a message and related airports.
 */
using System.Collections.Generic;

namespace Fenvato.PolicyGateway.Models.Highlighting
{
    public class HighlightingWarningRuleModel : BaseHighlightingRuleModel
    {
        public WarningType WarningType { get; set; }
        public WarningStatus Status { get; set; }
        public string CountryCode { get; set; }
        public string CityCode { get; set; }
        public string VendorCode { get; set; }
        public string Message { get; set; }
        public List<string> AssociatedAirports { get; set; }

        /// <summary>
        /// Strings start empty and AssociatedAirports starts as an empty list, so readers need no
        /// null checks. WarningType starts as CountryWarning and Status as NoWarning, their zero
        /// values.
        /// </summary>
        public HighlightingWarningRuleModel()
        {
            CountryCode = string.Empty;
            CityCode = string.Empty;
            VendorCode = string.Empty;
            Message = string.Empty;
            AssociatedAirports = new List<string>();
        }
    }
}
