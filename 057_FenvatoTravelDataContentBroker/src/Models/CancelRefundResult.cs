/*
 * Holds the outcome of a cancel or refund call: amounts with their currencies, card details, fees,
 * messages, per-passenger refund data and the vendor status. Succeeded is derived from Status on
 * every read by matching it against a fixed set of status strings. The constructor creates every
 * list and sets RefundText to an empty string, so callers can add items without null checks; the
 * numeric amounts start at zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.TravelData.ContentBroker.Models.Rail;
using Fenvato.TravelData.ContentBroker.Properties;

namespace Fenvato.TravelData.ContentBroker.Models
{
    using System.Xml.Linq;

    public class CancelRefundResult
    {
        public double RefundAmount { get; set; }
        public double ForfeitAmount { get; set; }
        public double RefundFee { get; set; }
        public string RefundDate { get; set; }
        public string RefundTime { get; set; }
        public double RetainAmount { get; set; }
        public string RefundAmountCurrency { get; set; }
        public string ForfeitAmountCurrency { get; set; }
        public string RefundFeeCurrency { get; set; }
        public string RetainAmountCurrency { get; set; }
        public string CardHolder { get; set; }
        public string CardNumber { get; set; }

        /// <summary>
        /// Represents if refund was successful.
        /// </summary>
        public bool Succeeded
        {
            get
            {
                // In some cases vendors return different statuses
                // these statuses reflect success status
                var successStatus = new List<string>
                    {
                        NonLocalizableResources.STATUS_SUCCEEDED,
                        NonLocalizableResources.STATUS_SUCCESS,
                        NonLocalizableResources.STATUS_TICKETED,
                        NonLocalizableResources.STATUS_FINAL,
                        NonLocalizableResources.STATUS_CANCELLED,
                        NonLocalizableResources.STATUS_PENDING,
                        NonLocalizableResources.STATUS_VOID
                    };

                // True only when Status is non-empty and equals one of the seven resource values
                // ignoring case, a set that includes the cancelled, pending and void statuses; a
                // null or empty Status gives false.
                return !string.IsNullOrEmpty(Status)
                        && successStatus.Any(s => s.Equals(Status, StringComparison.InvariantCultureIgnoreCase));
            }
        }

        public List<PenaltyFee> FeeInfoCollection { get; set; }

        public List<string> ErrorMessagesList { get; set; }

        public List<string> WarningMessageList { get; set; }

        public List<string> VendorRemarksList { get; set; }

        public bool RefundAmountReceived { get; set; }

        public string Status { get; set; }

        /// <summary>
        /// Not set by the constructor, so it stays null until assigned.
        /// </summary>
        public XElement ExtraDataInformation { get; set; }

        public string RefundText { get; set; }
        public List<PassengerRefundInformation> PassengerRefundInformation { get; set; }

        /// <summary>
        /// Every list is created here so callers can add to them at once; Status, currencies and
        /// card fields remain null.
        /// </summary>
        public CancelRefundResult()
        {
            this.PassengerRefundInformation = new List<PassengerRefundInformation>();
            this.FeeInfoCollection = new List<PenaltyFee>();
            this.ErrorMessagesList = new List<string>();
            this.WarningMessageList = new List<string>();
            this.VendorRemarksList = new List<string>();
            this.RefundText = string.Empty;
        }
    }
}
