/*
 * A code with a description; because equality depends on the runtime type, a Klass never equals a
 * Class.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class Klass : CodedValue, IClass
    {
        public Klass(string code, string description) : base(code, description) { }
    }
}
