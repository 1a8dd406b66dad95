/*
 * A loyalty membership: a program identified by a discount card code, plus the member's ID string.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class CustLoyalty : OperationModel, ICustLoyalty
    {
        public DiscountCardCode ProgramID { get; set; }
        public string MembershipID { get; set; }
    }
}
