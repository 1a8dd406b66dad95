namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    /// <summary>
    /// The mode of transport of a segment, as a coded value.
    /// </summary>
    public interface ITransportMode : ICodedValue
    {
    }
}
