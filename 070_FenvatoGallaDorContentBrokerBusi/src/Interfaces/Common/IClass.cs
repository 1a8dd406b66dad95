namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    /// <summary>
    /// A travel class (comfort level) of a trip, as a coded value.
    /// </summary>
    public interface IClass : ICodedValue
    {
    }
}
