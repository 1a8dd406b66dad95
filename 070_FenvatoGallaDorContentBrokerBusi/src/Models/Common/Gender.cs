/*
 * A gender code built through the one-argument base constructor, whose empty value skips code
 * resolution.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class Gender : CodedValue, IGender
    {
        public Gender(string id) : base(id) { }
    }
}
