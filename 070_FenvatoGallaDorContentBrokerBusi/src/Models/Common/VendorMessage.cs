/*
 * Plain vendor message holding a name, value, reference and language, with no validation.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    using Interfaces.Common;

    public class VendorMessage : IVendorMessage
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public string Reference { get; set; }

        public string Language { get; set; }
    }
}
