/*
 * Holds a rate's name, its rules text and breakdown rows, each row a string array.
 */
using System.Collections.Generic;

namespace Fenvato.Controls.Models.Interfaces
{
    public interface IRateRuleInfoDisplayModel
    {
        string Name { get; set; }
        string Rules { get; set; }
        List<string[]> RateBreakdowns { get; set; }
    }
}
