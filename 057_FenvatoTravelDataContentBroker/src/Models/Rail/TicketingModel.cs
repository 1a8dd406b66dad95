/*
 * Serializable ticket record whose journey and traveler reference lists can tie one ticket to
 * several journeys and travelers. Its nullable DateTime fields let the issue time and time limit
 * be absent.
 */
using System;
using System.Collections.Generic;

namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    [Serializable]
    public class TicketingModel
    {
        public string TicketNumber { get; set; }

        public string TicketSequenceNumber { get; set; }

        public DateTime? IssueDateTime { get; set; }

        public List<string> JourneyRefNumber { get; set; }

        public string NumberOfCoupons { get; set; }

        public DateTime? TicketTimeLimit { get; set; }

        public List<string> TravelerRefNumber { get; set; }

        public string TicketType { get; set; }

        public string TicketBranch { get; set; }

        public string Status { get; set; }

        /// <summary>
        /// RemarksInformationModel.GetTicketLinkBySegment returns the first entry of this list from
        /// the first ticket.
        /// </summary>
        public List<string> TicketAdvisory { get; set; }

        public string FormType { get; set; }

        public string DeliveryMethod { get; set; }

        public string TrafficType { get; set; }

        public float SalesAmount { get; set; }
    }
}
