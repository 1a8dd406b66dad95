// Message and fault types of the NhcModifyService reference (INHCModifyManager): the request and response classes its
// operations exchange (XmlSerializer format, wrapped in the service namespace).
namespace Fenvato.TravelData.ShoppingBroker.NhcModifyService
{
    using System;
    using System.ServiceModel;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Detail of the fault the service returns.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
    public class LccFaultException
    {
    }
}
