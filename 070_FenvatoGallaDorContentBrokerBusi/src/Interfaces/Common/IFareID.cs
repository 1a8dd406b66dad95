namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    /// <summary>
    /// Anyone identifier, tipically RetrieveStoredFareRequest.Id, TimeTable.Id...
    /// </summary>
    public interface IFareID
    {
        /// <summary>
        /// Identifier name
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Identifier value
        /// </summary>
        string Value { get; }
    }
}
