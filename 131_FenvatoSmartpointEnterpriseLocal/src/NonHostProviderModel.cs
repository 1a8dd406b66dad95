/*
 * Holds a non-host provider's content type and capability flags. It also defines a display record
 * for a rail card option, with DateTime validity and double discount and price. A third record
 * links a segment's Guid to its origin and destination supplier codes. None of these types contain
 * logic.
 */
using System;

namespace Fenvato.Smartpoint.Enterprise.LocalModels
{
    public class NonHostProviderModel
    {
        public Enums.NHCProviderContentType ContentTpe { get; set; }
        public string Code { get; set; }
        public bool IsShopEnabled { get; set; }
        public bool IsPriceEnabled { get; set; }
        public bool IsBookEnabled { get; set; }
        public bool IsModifyEnabled { get; set; }
        public bool IsPrePayEnabled { get; set; }
        public bool IsCancelEnabled { get; set; }
        public bool IsHoldEnabled { get; set; }
        public bool IsContextSharingEnabled { get; set; }
        public bool OwnProviderContentTab { get; set; } = false;
        /// <summary>
        /// Nullable but defaulted to false, so null appears only when assigned explicitly.
        /// </summary>
        public bool? RailContentTab { get; set; } = false;
    }
    public class RailCardOptionModel
    {
        public string CardNumber { get; set; }
        public string ReceiptNumber { get; set; }
        public string CardTypeText { get; set; }
        public string FromZoneName { get; set; }
        public string ToZoneName { get; set; }
        /// <summary>
        /// ValidFrom and ValidTo read DateTime.MinValue when never set.
        /// </summary>
        public DateTime ValidFrom { get; set; }
        public DateTime ValidTo { get; set; }
        public string VendorName { get; set; }
        public string VendorCode { get; set; }
        public string OperatedBy { get; set; }
        public string ClassName { get; set; }
        public string ClassCode { get; set; }
        public string Equipment { get; set; }
        public string TariffCode { get; set; }
        public string PassengerTypeCode { get; set; }
        public double Discount { get; set; }
        public double Price { get; set; }
        public string CurrencyCode { get; set; }
        public string Action { get; set; }
        public string Rules { get; set; }
        public string TravelerName { get; set; }
    }
    public class SegmentAdditionalInfo
    {
        /// <summary>
        /// Reads Guid.Empty until a segment id is assigned.
        /// </summary>
        public Guid SegmentId { get; set; }
        public string OriginSupplierCode { get; set; }
        public string DestinationSupplierCode { get; set; }
    }
}
