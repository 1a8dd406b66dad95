/*
 * Shared instance that maps a carrier IATA code to the short name of a configured carrier, matched
 * without case, and returns an empty string when no configured carrier matches.
 */
using System.Linq;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Enterprise.Models;

namespace Fenvato.TravelData.ContentBroker.Helpers
{
    public class VendorHelper
    {
        private static readonly object padlock = new object();
        private static volatile VendorHelper vendorHelper = new VendorHelper();

        public static VendorHelper Instance
        {
            get
            {
                // The field initializer already creates the instance, so this locked branch runs
                // only if the field is ever null.
                if (vendorHelper is null)
                {
                    lock (padlock)
                    {
                        if (vendorHelper is null)
                        {
                            vendorHelper = new VendorHelper();
                        }
                    }
                }
                return vendorHelper;
            }
        }

        public string GetVendorShortNameFromCarrierCode(string carrierCode)
        {
            var vendorShortName = string.Empty;

            // The first matching entry wins, so with duplicate codes later entries are ignored; a
            // null code matches nothing.
            var nonHostCarrierModel = GallaDorConfiguration.Instance.ConfiguredCarriers.FirstOrDefault(c => c.IataCode.Equals(carrierCode, System.StringComparison.InvariantCultureIgnoreCase));

            if (nonHostCarrierModel != null)
            {
                vendorShortName = nonHostCarrierModel.Carrier;
            }

            return vendorShortName;
        }
    }
}
