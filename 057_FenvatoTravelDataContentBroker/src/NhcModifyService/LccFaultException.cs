// Fault detail type of the NhcModifyService reference.
namespace Fenvato.TravelData.ContentBroker.NhcModifyService
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Detail of the fault the non-host-content integrator service returns.
    /// </summary>
    [DataContract(Name = "LccFaultException", Namespace = "http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
    public class LccFaultException
    {
    }
}
