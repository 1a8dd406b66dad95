/*
 * Provider code with its vendors; each vendor gives a supplier code, a vendor code and a short
 * name.
 */
using System.Collections.Generic;

namespace Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels
{
    public class Providers
    {
        public string Code { get; set; }
        public List<Vendors> Vendors { get; set; }
    }
    public class Vendors
    {
        public string SupplierCode { get; set; }
        public string VendorCode { get; set; }
        public string VendorShortName { get; set; }
    }
}
