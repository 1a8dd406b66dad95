/*
 * Pairs a discount card code with a free-text reference; neither property is validated or
 * initialized.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class DiscountCard : IDiscountCard
    {
        public DiscountCardCode Code { get; set; }
        public string Reference { get; set; }
    }
}
