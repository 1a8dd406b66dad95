/*
 * Holds one passenger type's filed fare as public fields: base, equivalent and total amounts with
 * their currencies, fare text, linked passengers and segment, date, stopover and fare-basis
 * tables, and a tax list.
 */
using System.Collections;
using System.Collections.Generic;
using Fenvato.GDTools;

namespace Fenvato.TicketHelper
{
    public class FiledFarePaxTypeSpecificInfo
    {
        /// <summary>
        /// The tables and lists start empty rather than null, so callers can add entries at once;
        /// reassigning a public field can still leave it null.
        /// </summary>
        public Hashtable baggageAllowance = new Hashtable();
        public Hashtable fareBasis = new Hashtable();
        public List<int> assocPassengers = new List<int>();
        public string fareCalculation;
        public string endorsement;
        public string fareTypeDescription;
        /// <summary>
        /// Each amount is a double whose currency lives in the matching currency field; nothing
        /// here converts between them.
        /// </summary>
        public double fareAmount;
        public double equivFareAmount;
        public double totalAmount;
        public string baseFareCurrency;
        public string equivCurrency;
        public string totalFareCurrency;
        public int associatedSegment;
        public Hashtable notValidBeforeDt = new Hashtable();
        public Hashtable notValidAfterDt = new Hashtable();
        public Hashtable stopOver = new Hashtable();
        public List<Tax> taxes = new List<Tax>();
    }
}
