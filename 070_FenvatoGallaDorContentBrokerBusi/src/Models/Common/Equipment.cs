/*
 * Uses the parameterless base constructor, so its Id starts null and Value reads as an empty
 * string.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class Equipment : CodedValue, IEquipment
    {
        public string Url { get; set; }
    }
}
