/*
 * A vendor message with code, type, provider and supplier codes, and text.
 */
namespace Fenvato.ContentBrokerProxy.Models
{
    public class VendorMessageModel
    {
        public string Code { get; set; }
        public string Type { get; set; }
        public string ProviderCode { get; set; }
        public string SupplierCode { get; set; }
        public string Text { get; set; }

        public VendorMessageModel()
        {
            Code = string.Empty;
            // A new message has type "Warning" by default; ProviderCode, SupplierCode and Text
            // stay null.
            Type = "Warning";
        }
    }
}
