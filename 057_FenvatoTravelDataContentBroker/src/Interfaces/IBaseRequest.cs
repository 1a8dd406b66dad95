/*
 * Request fields common to calls: context and session tokens, GWS and RCS credential sets, a
 * provider list and the GDS pseudo city code.
 */
using System.Collections.Generic;
using Fenvato.TravelData.ContentBroker.Models;
using Fenvato.TravelData.ContentBroker.Models.Rail.Request;

namespace Fenvato.TravelData.ContentBroker.Interfaces
{
    public interface IBaseRequest
    {
        string SecurityContextToken { get; set; }
        string SessionToken { get; set; }
        GWSCredentials GWSCredentials { get; set; }
        RCSCredentials RCSCredentials { get; set; }
        List<Provider> Providers { get; set; }
        string GDSPseudoCityCode { get; set; }
    }
}
