/*
 * Holds one fare as plain public fields: base and total amounts as strings with their currencies,
 * a tax list, and fare-basis entries.
 */
using System.Collections.Generic;
using System.Xml.XPath;

namespace Fenvato.GDTools
{
    public class FareInfo
    {
        public List<Tax> Taxes;

        public string BaseCurrency;
        public string BaseFare;
        public string TotalCurrency;
        public string TotalFare;

        public System.Collections.Hashtable FareBasis = new System.Collections.Hashtable();
    }
}
