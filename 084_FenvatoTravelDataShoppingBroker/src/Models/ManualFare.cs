/*
 * Gathers the data for a manual fare entry: endorsement text with flags for showing the second and
 * third lines, validity bounds, baggage, plating carrier, commission and ticket number, plus lists
 * of fares, segments, info messages and passengers.
 */
using System;
using System.Collections.Generic;
using Fenvato.TravelData.ContentBroker.Models;

namespace Fenvato.TravelData.ShoppingBroker.Models
{
    public class ManualFare
    {
        public Boolean IsApollo { get; set; }

        public string Endorsement1 { get; set; }

        public string Endorsement2 { get; set; }

        public string Endorsement3 { get; set; }

        public Boolean ShowEndorsement2 { get; set; }

        public Boolean ShowEndorsement3 { get; set; }

        public string FareConstructor { get; set; }

        /// <summary>
        /// Validity bounds are kept as raw strings; no date format is enforced here.
        /// </summary>
        public string NotValidBefore { get; set; }

        public string NotValidAfter { get; set; }

        public string TicketDesignator { get; set; }

        public string BagAllowance { get; set; }

        public string BagMeasure { get; set; }

        public string TourCodes { get; set; }

        public string PlatingCarrier { get; set; }

        public double CommissionAmount { get; set; }

        public string TicketNumber { get; set; }

        public List<Fare> Fares { get; set; }

        public List<ManualFaresSegment> Segments { get; set; }

        public List<ManualFaresInfoMessage> InfoMessages { get; set; }

        public List<ManualFaresPassenger> Passengers { get; set; }

    }
}
