/*
 * Serializable ancillary charge; RemarksInformationModel sums the Amount values into its
 * ancillaries total.
 */
using System;

namespace Fenvato.TravelData.ContentBroker.Models.Base
{
    [Serializable]
    public class AncillaryDetails
    {
        public string DisplayText { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }

        public double Amount { get; set; }

        public string Currency { get; set; }
    }
}
