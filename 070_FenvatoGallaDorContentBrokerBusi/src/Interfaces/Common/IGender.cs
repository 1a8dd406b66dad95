namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    /// <summary>
    /// A traveler's gender, as a coded value.
    /// </summary>
    public interface IGender : ICodedValue
    {
    }
}
