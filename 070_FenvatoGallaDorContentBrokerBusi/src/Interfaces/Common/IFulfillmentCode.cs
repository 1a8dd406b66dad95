namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    /// <summary>
    /// A ticket fulfillment code, as a coded value.
    /// </summary>
    public interface IFulfillmentCode : ICodedValue
    {
    }
}
