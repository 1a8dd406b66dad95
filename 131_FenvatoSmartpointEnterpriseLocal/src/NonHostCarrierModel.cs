/*
 * Settings for one non-host carrier: content type, capability flags, host translation switches and
 * a marking built from a prefix and an id. The action checks all go through IsActionEnabled. It
 * turns an NHCVendorAction into its integer text and looks that up in CarrierProperties. A key
 * that is not present counts as disabled. CarrierProperties must be assigned before any action
 * check runs.
 */
using System.Collections.Generic;

namespace Fenvato.Smartpoint.Enterprise.LocalModels
{
    public class NonHostCarrierModel
    {
        public Enums.NHCCarrierContentType ContentTpe { get; set; }
        public string Carrier { get; set; }
        public string IataCode { get; set; }
        public bool Enabled { get; set; }
        public string LowcostProvider { get; set; }
        public bool PrePay { get; set; }
        public string Host { get; set; }
        public bool FareFamily { get; set; }
        public bool AllowBookOverride { get; set; }
        public bool Cancel { get; set; }
        public bool Modify { get; set; }
        public bool CarrierHoldType { get; set; }
        public bool ModifyAncillary { get; set; }
        public bool OwnCarrierContentTab { get; set; } = false;
        /// <summary>
        /// Nullable yet defaulted to false, so it is null only when set to null explicitly.
        /// </summary>
        public bool? RailContentTab { get; set; } = false;
        //Related to Non-host to Host request translation provided at Carrier level
        public bool IsHostAllFaresEnabled { get; set; } = false;
        public bool IsHostPrivateFareEnabled { get; set; } = false;
        public bool IsHostInterlineEnabled { get; set; } = false;

        public string PccCode { get; set; }

        public string MarkingId { get; set; }
        public string ProductKey { get; set; }
        public string PrefMarking { get; set; }
        /// <summary>
        /// Concatenates prefix then id, so PrefMarking "AB" and MarkingId "7" give "AB7"; if either
        /// is null or empty the result is an empty string.
        /// </summary>
        public string Marking
        {
            get 
            {
                if(string.IsNullOrEmpty(MarkingId) || string.IsNullOrEmpty(PrefMarking))
                {
                    return string.Empty;
                }            
                return PrefMarking + MarkingId;
            }
        }

        /// <summary>
        /// Keys are the decimal text of NHCVendorAction values, so Void is looked up as "2" and
        /// VoidCards as "10".
        /// </summary>
        public Dictionary<string, bool> CarrierProperties { get; set; }

        public Dictionary<string,Dictionary<string,string>> VendorSupportedSetting { get; set; }

        public bool IsVoidEnabled()
        {
            return IsActionEnabled(Enums.NHCVendorAction.Void);
        }

        public bool IsModifyEnabled()
        {
            return IsActionEnabled(Enums.NHCVendorAction.Change);
        }

        public bool IsRefundEnabled()
        {
            return IsActionEnabled(Enums.NHCVendorAction.Cancel);
        }

        /// <summary>
        /// Reads only ShopOpenJaw (4); no method here consults BookOpenJaw (5).
        /// </summary>
        public bool IsOpenJawEnabled()
        {
            return IsActionEnabled(Enums.NHCVendorAction.ShopOpenJaw);
        }

        public bool IsOverwriteEmailResendTicket()
        {
            return IsActionEnabled(Enums.NHCVendorAction.OverwriteEmailResendTicket);
        }

        public bool IsSplitEnabled()
        {
            return IsActionEnabled(Enums.NHCVendorAction.SplitBooking);
        }

        public bool IsReportsGenerationEnabled()
        {
            return IsActionEnabled(Enums.NHCVendorAction.GenerateReport);
        }

        public bool IsPurchaseCardsEnabled()
        {
            return IsActionEnabled(Enums.NHCVendorAction.PurchaseCards);
        }
        public bool IsVoidCardsEnabled()
        {
            return IsActionEnabled(Enums.NHCVendorAction.VoidCards);
        }

        /// <summary>
        /// For PurchaseCards the key is "9"; if it is absent the result is false, otherwise the
        /// stored flag is returned, and a null CarrierProperties throws before the lookup.
        /// </summary>
        private bool IsActionEnabled(Enums.NHCVendorAction vendorAction)
        {
            var propKey = ((int)vendorAction).ToString();
            if (!CarrierProperties.ContainsKey(propKey)) return false;

            return CarrierProperties[propKey];
        }
    }
}
