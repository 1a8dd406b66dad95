/*
 * Represents one unused ticket with its purchase date, record locator, fare, ticket number and
 * coupon segments. It is the item type of the unused ticket tables and is deep-copied whenever
 * filters run. Purchase dates are stored as dd/MM/yyyy text formatted with the invariant culture,
 * and Display attributes give localized labels and ordering.
 */
using System.ComponentModel.DataAnnotations;
using Fenvato.UnusedTicketGateway.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Fenvato.UnusedTicketGateway.Models
{
    [Serializable]
    public class BaseUnusedTicketModel
    {
        /// <summary>
        /// Segments starts as an empty list so filters that scan segments can run on a default
        /// ticket; PurchaseDateTime defaults to today's local date.
        /// </summary>
        public BaseUnusedTicketModel() 
        {
            this.TicketNumber = string.Empty;
            this.PurchaseDateTime = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            this.Segments = new List<BaseSegmentModel>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseUnusedTicketModel" /> class.
        /// </summary>
        /// <param name="ticketNumber">The received ticketNumber.</param>
        /// <param name="purchaseDateTime">The received purchaseDateTime.</param>
        /// <param name="segmentsList">The received segments list.</param>
        public BaseUnusedTicketModel(string ticketNumber, DateTime purchaseDateTime, List<BaseSegmentModel> segmentsList)
        {
            this.TicketNumber = ticketNumber;
            // Day comes before month, with a two-digit day and month and a four-digit year,
            // whatever the current culture; the time of day is dropped.
            this.PurchaseDateTime = purchaseDateTime.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            // The list is stored as given, not copied, so a null argument leaves Segments null.
            this.Segments = segmentsList;
        }

        [Display(ResourceType = typeof(Resources), Name = "BaseUnusedTicketModel_PurchaseDateTime", Order = 0)]
        public string PurchaseDateTime { get; set; }

        [Display(ResourceType = typeof(Resources), Name = "BaseUnusedTicketModel_RecordLocator", Order = 1)]
        public string RecordLocator { get; set; }

        /// <summary>
        /// Order 5 places segments after the ticket number (Order 4) even though Segments is
        /// declared earlier.
        /// </summary>
        [Display(ResourceType = typeof(Resources), Name = "BaseUnusedTicketModel_Segments", Order = 5)]
        public List<BaseSegmentModel> Segments { get; set; }

        [Display(ResourceType = typeof(Resources), Name = "BaseUnusedTicketModel_FOPFare", Order = 3)]
        public string FOPFare { get; set; }

        [Display(ResourceType = typeof(Resources), Name = "BaseUnusedTicketModel_TicketNumber", Order = 4)]
        public string TicketNumber { get; set; }
    }
}
