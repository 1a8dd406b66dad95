/*
 * Defines the common request shape that the booking, cancel, segment and file-finishing requests
 * inherit: session tokens, both credential sets, a pseudo city code, a language and a list of
 * providers, each holding a code and its vendors.
 */
using System.Collections.Generic;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Request;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Request
{
    public class Vendor
    {
        public string SupplierCode { get; set; }
        
        public string VendorCode { get; set; }
        
        public string VendorShortName { get; set; }
    }

    public class Provider
    {
        public string Code { get; set; }

        public List<Vendor> Vendors { get; set; }
    }

    public class BaseRequest : IBaseRequest
    {
        /// <summary>
        /// The tokens start empty and both credential objects exist, but Providers,
        /// GDSPseudoCityCode and LanguageID stay null until a caller sets them.
        /// </summary>
        public BaseRequest()
        {
            SessionToken = string.Empty;
            SecurityContextToken = string.Empty;
            GWSCredentials = new GWSCredentials();
            RCSCredentials = new RCSCredentials();            
        }

        public string SessionToken { get; set; }

        public string SecurityContextToken { get; set; }

        public List<Provider> Providers { get; set; }

        public string GDSPseudoCityCode { get; set; }

        public GWSCredentials GWSCredentials { get; set; }
        public RCSCredentials RCSCredentials { get; set; }
        public string LanguageID { get; set; }
    }
}
