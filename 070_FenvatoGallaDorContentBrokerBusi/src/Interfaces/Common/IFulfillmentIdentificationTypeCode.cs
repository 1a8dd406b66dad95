namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    /// <summary>
    /// The kind of identification a fulfillment asks for, as a coded value.
    /// </summary>
    public interface IFulfillmentIdentificationTypeCode : ICodedValue
    {
    }
}
