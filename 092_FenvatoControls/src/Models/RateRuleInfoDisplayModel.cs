using System.Collections.Generic;
using Fenvato.Controls.Models.Interfaces;

namespace Fenvato.Controls.Models
{
    /// <summary>
    /// One rule of a rate (cancellation, guarantee, ...): its name, its text and, where the rule
    /// lists prices per period, the rows of that breakdown (period, rate, total).
    /// </summary>
    public class RateRuleInfoDisplayModel : IRateRuleInfoDisplayModel
    {
        public string Name { get; set; }

        public string Rules { get; set; }

        public List<string[]> RateBreakdowns { get; set; }
    }
}
