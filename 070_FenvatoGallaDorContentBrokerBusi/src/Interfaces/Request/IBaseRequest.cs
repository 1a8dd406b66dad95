/*
 * Lists the fields common to outgoing requests: security and session tokens, GWS and RCS
 * credentials, the providers and a GDS pseudo city code.
 */
using System.Collections.Generic;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Request;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Request
{
  public interface IBaseRequest
  {
    string SecurityContextToken { get; set; }
    string SessionToken { get; set; }
    GWSCredentials GWSCredentials { get; set; }
    RCSCredentials RCSCredentials { get; set; }
    /// <summary>
    /// Typed as a concrete List, so anyone holding the request can add or remove providers in
    /// place.
    /// </summary>
    List<Provider> Providers { get; set; }
    string GDSPseudoCityCode { get; set; }
  }
}
