namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    /// <summary>
    /// A transport company, as a supplier.
    /// </summary>
    public interface ICompany : ISupplier
    {
    }
}
