namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    /// <summary>
    /// A service a supplier names by its own code.
    /// </summary>
    public interface IService : ISupplierCode
    {
    }
}
