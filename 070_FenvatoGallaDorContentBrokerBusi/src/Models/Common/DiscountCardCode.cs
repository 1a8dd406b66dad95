using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    /// <summary>
    /// The display value starts null, so the first read of Value triggers resolution of the Id.
    /// </summary>
    public class DiscountCardCode : CodedValue, IDiscountCardCode
    {
        public DiscountCardCode(string id) : base(id, null) { }
    }
}
