/*
 * Extends ISystemMessage with the reporting Supplier, a third-party flag and a context string.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    using Models.Common;

    public interface IErrorMessage : ISystemMessage
    {
        Supplier Supplier { get; }

        bool WasRaisedByThirdParty { get; }

        string Context { get; }
    }
}
