/*
 * Plain serializable description of one discount or fare-increase code. ToString shows the value
 * followed by the description, so the total-fare entry begins with 'DT - '.
 */
using System;
using Fenvato.Smartpanel.Interfaces.Models.Air;

namespace Fenvato.Smartpanel.Models.Air
{
    [Serializable]
    public class DiscountCodeModel : IDiscountCodeModel
    {
        public string Value { get; set; }

        public string Description { get; set; }

        public bool IsPercentage { get; set; }

        public string ValidationRegEx { get; set; }

        public override string ToString()
        {
            return string.Format("{0} - {1}", this.Value, this.Description);
        }
    }
}
