/*
 * A fulfillment code whose display text is resolved lazily; FromCodes turns a space-separated list
 * into codes.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class FulfillmentCode : CodedValue, IFulfillmentCode
    {
        public FulfillmentCode(string id) : base(id, null) { }
        public string Description { get; set; }
        public static IEnumerable<FulfillmentCode> FromCodes(string codes)
        {
            codes = codes ?? string.Empty;

            // Splits on each single space, so "A  B" also yields a code with an empty Id. Null
            // input yields one code with an empty Id.
            return from code in codes.Split(' ')
                   select new FulfillmentCode(code.Trim());
        }
    }
}
