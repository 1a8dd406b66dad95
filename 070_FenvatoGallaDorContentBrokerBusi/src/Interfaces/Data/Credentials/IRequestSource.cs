/*
 * Groups the agent sine, duty code, PCC and an RCH RequestorId that describe who sends a request.
 */
using Fenvato.Rail.RCH;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Data.Credentials
{
  public interface IRequestSource
  {
    string AgentSine { get; }
    string AgentDutyCode { get; }
    string PCC { get; }
    SourceTypeRequestorID RequestorId { get; }
  }
}
