namespace Fenvato.Smartpoint.Plugins.EnterpriseStartUp.CacheService
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The data contract the sync service's GetDataUsingDataContract operation takes and returns.
    /// </summary>
    [DataContract(Name = "CompositeType", Namespace = "http://schemas.datacontract.org/2004/07/")]
    public class CompositeType
    {
    }
}
