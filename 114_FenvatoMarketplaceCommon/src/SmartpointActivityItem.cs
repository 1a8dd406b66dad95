using System.Runtime.Serialization;

namespace Fenvato.Marketplace.Common
{
    /// <summary>
    /// One entry of the smartpoint activity log; the code reads none of its members.
    /// </summary>
    [DataContract]
    public class SmartpointActivityItem
    {
    }
}
