/*
 * Adds no behaviour to CodedValue; each of its three constructors passes the id and optional value
 * straight to the base.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class Class : CodedValue, IClass
    {
        public Class(string id) : base(id) { }
        public Class(string id, string value) : base(id, value) { }
        public Class() : base() { }
    }
}
