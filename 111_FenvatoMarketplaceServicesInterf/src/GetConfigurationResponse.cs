using System.Runtime.Serialization;

namespace Fenvato.Marketplace.Services.Interface
{
    /// <summary>
    /// Data contract of the answer of the configuration service; the code reads none of its members.
    /// </summary>
    [DataContract]
    public class GetConfigurationResponse
    {
    }
}
