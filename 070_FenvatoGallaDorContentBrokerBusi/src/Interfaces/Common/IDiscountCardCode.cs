namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    /// <summary>
    /// The code of a discount card, as a coded value.
    /// </summary>
    public interface IDiscountCardCode : ICodedValue
    {
    }
}
