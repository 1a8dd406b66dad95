namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    // Un valor [en este caso string] identificado por un Id (a través de la interface IResource)
    public interface ICodedValue : IResource
    {
        /// <summary>
        /// Read-only here; implementers decide how it is set.
        /// </summary>
        string Value { get; }
    }
}
