/*
 * Serializable vendor message with name, value, reference and language, the same fields as
 * RemarksModel.
 */
using System;

namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    [Serializable]
    public class VendorMessagesModel
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public string Reference { get; set; }

        public string Language { get; set; }
    }
}
