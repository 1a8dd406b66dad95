using System;
using System.ComponentModel;
using Fenvato.Authorization.Core.Model;

namespace Fenvato.Smartpoint.Enterprise.LocalModels
{
    public class Enums
    {
        /// <summary>
        /// Apollo and Elsavan take the implicit values 0 and 1. All and NotDefined are pinned at
        /// 9998 and 9999, clear of any implicit values. Stored codes such as
        /// ReportingBookingModel.GDSCode rely on these numbers, so do not reorder or renumber them.
        /// </summary>
        public enum Gds: int
        {
            [Description("Apollo")]
            Apollo,

            [Description("Elsavan")]
            Elsavan,

            [Description("All")]
            All = 9998,

            [Description("NotDefined")]
            NotDefined = 9999
        }
        public enum NHCCarrierContentType
        {
            Air,
            Rail,
            Unknown,
            Booking
        }

        public enum NHCProviderContentType
        {
            Air,
            Rail,
            Unknown,
            TravelogueContent
        }

        /// <summary>
        /// The numeric values are the keys of NonHostCarrierModel.CarrierProperties, in string
        /// form: Void is looked up as "2". Renumbering breaks that lookup.
        /// </summary>
        public enum NHCVendorAction
        {        
            Change = 1,
            Void = 2,
            Cancel = 3,
            ShopOpenJaw = 4,
            BookOpenJaw = 5,
            OverwriteEmailResendTicket = 6,
            SplitBooking = 7,
            GenerateReport = 8,
            PurchaseCards = 9,
            VoidCards = 10
        }

        /// <summary>
        /// Member names are the reference data codes; Description holds the display text.
        /// </summary>
        public enum ReferenceDataType : int
        {
            [Description("Discount codes")]
            DIS,
            [Description("Equipment codes")]
            TNP,
            [Description("Payment type")]
            PMT,
            [Description("Fulfilment type")]
            DTB,
            [Description("Cabin class type")]
            CTP
        }
    }
}
