using Newtonsoft.Json;
using System.Collections.Generic;

namespace Fenvato.TravelData.ContentBroker.Models.Rail.Request
{
    public class BaseRequest
    {
        /// <summary>
        /// Tokens start as empty strings rather than null; Providers, GDSPseudoCityCode and
        /// LanguageID start null.
        /// </summary>
        public BaseRequest()
        {
            SessionToken = string.Empty;
            SecurityContextToken = string.Empty;
        }

        /// <summary>
        /// SessionToken.
        /// </summary>
        public string SessionToken { get; set; }

        /// <summary>
        /// SecurityContextToken.
        /// </summary>
        public string SecurityContextToken { get; set; }

        /// <summary>
        /// Providers.
        /// </summary>
        public List<Provider> Providers { get; set; }

        /// <summary>
        /// GDS PseudoCityCode.
        /// </summary>
        public string GDSPseudoCityCode { get; set; }

        /// <summary>
        /// LanguageID.
        /// </summary>
        public string LanguageID { get; set; }
    }

    /// <summary>
    /// A provider code and the vendors reached through it.
    /// </summary>
    public class Provider
    {
        /// <summary>
        /// Code de Provider.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Vendors.
        /// </summary>
        public List<Vendor> Vendors { get; set; }
    }

    /// <summary>
    /// Vendor identification sent within a provider entry.
    /// </summary>
    public class Vendor
    {
        /// <summary>
        /// Supplier Code.
        /// </summary>
        public string SupplierCode { get; set; }

        /// <summary>
        /// Code de vendor.
        /// </summary>
        public string VendorCode { get; set; }

        /// <summary>
        /// Vendor Short name.
        /// </summary>
        public string VendorShortName { get; set; }
    }
}
