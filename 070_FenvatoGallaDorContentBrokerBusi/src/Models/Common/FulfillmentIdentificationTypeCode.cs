/*
 * Each constructor funnels into the two-argument one, defaulting id and value to empty strings.
 * Because the value is then non-null, Value never triggers code resolution unless null is assigned
 * later.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class FulfillmentIdentificationTypeCode : CodedValue, IFulfillmentIdentificationTypeCode
    {
        public FulfillmentIdentificationTypeCode(string id, string value) : base(id, value) { }
        public FulfillmentIdentificationTypeCode(string id) : this(id, string.Empty) { }
        public FulfillmentIdentificationTypeCode() : this(string.Empty, string.Empty) { }
    }
}
