/*
 * Property holder for one segment's fare remark: booking codes, selection and private-fare flags,
 * plus raw text and URL lists.
 */
using System.Collections.Generic;

namespace Fenvato.TravelData.ContentBroker.Models
{
    public class FareRemark
    {
        public int SegmentNumber { get; set; }

        public string BookingCode { get; set; }

        public string BookingClass { get; set; }

        public bool DefaultSelection { get; set; }

        public string Cabin { get; set; }

        public bool FlightPassValid { get; set; }

        public string FlightPassId { get; set; }

        public bool PrivateFareUsed { get; set; }

        public string PrivateFareAccountCode { get; set; }

        /// <summary>
        /// Both lists are null until assigned.
        /// </summary>
        public List<string> TextAry { get; set; }

        public List<string> URLAry { get; set; }

        public string Flexibility { get; set; }
    }
}
