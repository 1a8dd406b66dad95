using System.Runtime.Serialization;

namespace Fenvato.Marketplace.Services.Interface
{
    /// <summary>
    /// Data contract of the answer to CheckForSmartpointUpdate; the code reads none of its members.
    /// </summary>
    [DataContract]
    public class SmartpointUpdateResponse
    {
    }
}
