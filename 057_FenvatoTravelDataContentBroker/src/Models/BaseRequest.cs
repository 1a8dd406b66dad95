/*
 * Holds the session and security tokens, provider list, pseudo city code, language and two
 * credential sets shared by requests. The constructor sets both tokens to empty strings and
 * creates fresh credential objects so they can be filled without null checks. Providers,
 * GDSPseudoCityCode and LanguageID stay null until assigned.
 */
using System.Collections.Generic;
using Fenvato.TravelData.ContentBroker.Models.Rail.Request;

namespace Fenvato.TravelData.ContentBroker.Models
{
    using Interfaces;

    /// <summary>
    /// Class to represent a common base request.
    /// </summary>
    public class BaseRequest : IBaseRequest
    {
        /// <summary>
        /// Constructor of class <see cref="Fenvato.TravelData.ContentBroker.Models.BaseRequest"/>
        /// </summary>    
        public BaseRequest()
        {
            this.SessionToken = string.Empty;
            this.SecurityContextToken = string.Empty;
            // Each request gets its own credential instances, so changing one request's
            // credentials does not touch another's.
            this.GWSCredentials = new GWSCredentials();
            this.RCSCredentials = new RCSCredentials();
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
