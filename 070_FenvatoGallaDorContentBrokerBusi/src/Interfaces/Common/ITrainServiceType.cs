namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    /// <summary>
    /// The kind of train service, as a coded value.
    /// </summary>
    public interface ITrainServiceType : ICodedValue
    {
    }
}
