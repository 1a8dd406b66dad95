/*
 * Transport mode code, created with an id and null value.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    using Interfaces.Common;
    public class TransportMode : CodedValue, ITransportMode
    {
        public TransportMode(string id) : base(id, null) { }
    }
}
