/*
 * Lists text comparison operators numbered from zero, each with an upper-case description,
 * including negated equals and contains.
 */
using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums.Designer
{
    public enum eOperatorType
    {
        [Description("EQUALS")]
        Equals = 0,
        [Description("NOT EQUALS")]
        NotEquals,
        [Description("ENDS WITH")]
        EndsWith,
        [Description("STARTS WITH")]
        StartsWith,
        [Description("CONTAINS")]
        Contains,
        [Description("NOT CONTAINS")]
        NotContains
    }
}
