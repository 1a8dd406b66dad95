/*
 * Tax exemption choices: exempt all taxes, plus lists of tax codes and country codes that start
 * null.
 */
using System.Collections.Generic;

namespace Fenvato.GdsCommandParser.TravelTypes
{
    public class TaxExemption
    {
        public bool ExemptAllTaxes { get; set; }
        public List<string> SpecificTaxesCodes { get; set; }
        public List<string> CountryCodes { get; set; }
    }
}
