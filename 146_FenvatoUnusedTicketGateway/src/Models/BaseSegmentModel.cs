/*
 * Holds one coupon of a ticket as display strings, with Display attributes supplying localized
 * labels and column order from the resource file. It is marked serializable so tickets can be
 * deep-copied by binary serialization.
 */
namespace Fenvato.UnusedTicketGateway.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using Fenvato.UnusedTicketGateway.Properties;

    [Serializable]
    public class BaseSegmentModel
    {
        /// <summary>
        /// Carrier defaults to an empty string so carrier filtering sees a non-null value; the
        /// other fields start as null.
        /// </summary>
        public BaseSegmentModel()
        {
            this.Carrier = string.Empty;
        }

        public BaseSegmentModel(string carrier)
        {
            this.Carrier = carrier;
        }

        [Display(ResourceType = typeof(Resources), Name = "BaseSegmentsModel_Coupon", Order = 0)]
        public string Coupon { get; set; }

        [Display(ResourceType = typeof(Resources), Name = "BaseSegmentsModel_Carrier", Order = 1)]
        public string Carrier { get; set; }

        [Display(ResourceType = typeof(Resources), Name = "BaseSegmentsModel_Origin", Order = 2)]
        public string Origin { get; set; }

        [Display(ResourceType = typeof(Resources), Name = "BaseSegmentsModel_Destination", Order = 3)]
        public string Destination { get; set; }

        [Display(ResourceType = typeof(Resources), Name = "BaseSegmentsModel_FareBasis", Order = 5)]
        public string FareBasis { get; set; }

        /// <summary>
        /// Kept as text, not a date, so no date parsing or formatting applies to it here.
        /// </summary>
        [Display(ResourceType = typeof(Resources), Name = "BaseSegmentsModel_DateLastChecked", Order = 7)]
        public string DateLastChecked { get; set; }
    }
}
