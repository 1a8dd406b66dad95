using Fenvato.TravelData.ShoppingBroker.Models.Rail;

using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Fenvato.TravelData.ContentBroker.Models.Rail;

namespace Fenvato.TravelData.ShoppingBroker.Models
{
    /// <summary>
    /// Amounts use double; each amount has its own currency field, so do not assume a single
    /// currency.
    /// </summary>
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

        /// <summary>
        /// Gets whether or not the cancel operation has been succeesfully.
        /// </summary>
        /// <value>The succeeded.</value>
        public bool Succeeded
        {
            get
            {
                // The check ignores case; a null or empty Status counts as failure, and
                // "Cancelled" and "Void" count as success.
                return !String.IsNullOrEmpty(Status)
                    && (Status.Equals("Succeeded", StringComparison.InvariantCultureIgnoreCase)
                    || Status.Equals("Success", StringComparison.InvariantCultureIgnoreCase)
                    || Status.Equals("Ticketed", StringComparison.InvariantCultureIgnoreCase)
                    || Status.Equals("Final", StringComparison.InvariantCultureIgnoreCase)
                    || Status.Equals("Cancelled", StringComparison.InvariantCultureIgnoreCase)
                    || Status.Equals("Void", StringComparison.InvariantCultureIgnoreCase));
            }
        }

        /// <summary>
        /// The constructor starts this as empty, as it does the other lists, except
        /// VendorRemarksList, which stays null.
        /// </summary>
        public List<PenaltyFee> FeeInfoCollection { get; set; }

        /// <summary>
        /// Gets or sets the error messages list.
        /// </summary>
        /// <value>The error messages list.</value>
        public List<String> ErrorMessagesList { get; set; }

        /// <summary>
        /// Gets or sets the warning message list.
        /// </summary>
        /// <value>The warning message list.</value>
        public List<String> WarningMessageList { get; set; }

        /// <summary>
        /// Gets or sets the vendor remarks list.
        /// </summary>
        /// <value>The vendor remarks list.</value>
        public List<string> VendorRemarksList { get; set; }

        /// <summary>
        /// Gets or sets whether or not the refund amount has been setted.
        /// </summary>
        public bool RefundAmountReceived { get; set; }

        /// <summary>
        /// Gets or sets the cancel status.
        /// </summary>
        /// <value>The status.</value>
        public string Status { get; set; }

        /// <summary>
        /// Gets or sets the extra data information.
        /// </summary>
        public XElement ExtraDataInformation { get; set; }

        /// <summary>
        /// Gets or sets the refund text for the operation
        /// </summary>
        public string RefundText { get; set; }

        public List<PassengerRefundInformation> PassengerRefundInformation { get; set; }

        /// <summary>
        /// The lists start empty so callers can add to them without null checks.
        /// </summary>
        public CancelRefundResult()
        {
            this.PassengerRefundInformation = new List<PassengerRefundInformation>();
            this.FeeInfoCollection = new List<PenaltyFee>();
            this.ErrorMessagesList = new List<string>();
            this.WarningMessageList = new List<string>();
            this.RefundText = string.Empty;           
        }
    }

    public class PenaltyFee
    {
        public string Code { get; set; }
        /// <summary>
        /// Held as a string, unlike the double amounts on CancelRefundResult.
        /// </summary>
        public string Amount { get; set; }
        public string Currency { get; set; }
    }
}
