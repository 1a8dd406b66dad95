using System.Runtime.Serialization;

namespace Fenvato.Marketplace.Services.Interface
{
    /// <summary>
    /// Data contract of the instrumentation values sent to the marketplace; the code reads none of its members.
    /// </summary>
    [DataContract]
    public class SendInstrumentationRequest
    {
    }
}
