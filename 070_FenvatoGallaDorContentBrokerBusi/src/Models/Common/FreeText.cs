/*
 * A text value with its language tag, stored as given with no trimming or validation.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class FreeText : IFreeText
    {
        public string Value { get; set; }
        public string Lang { get; set; }
    }
}
