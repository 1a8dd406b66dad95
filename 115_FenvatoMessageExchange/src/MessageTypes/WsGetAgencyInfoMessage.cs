/*
 * Request and response pair for agency information: the request holds a RequestType and a sine
 * string, and the response returns an AgencyInfo with a RequestType.
 */
using Fenvato.Core.Domain;

namespace Fenvato.MessageExchange.MessageTypes
{
  public class WsGetAgencyInfoRequest {
    public RequestType RequestType {  get;  set;  }
    public string Sine { get; set; }
  }

  public class WsGetAgencyInfoResponse {
    public AgencyInfo AgencyInfo { get; set; }
    public RequestType RequestType { get; set; }
  }

  public enum RequestType { 
    KGB,
    FourG,
    BTNM,
    KGBM,
  }
}
