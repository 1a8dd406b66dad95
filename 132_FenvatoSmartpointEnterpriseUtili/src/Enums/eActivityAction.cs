/*
 * Lists activity actions numbered from one, each described by a short unique code. The codes vary
 * in length from R to RS1, so matching must compare whole codes. Zero is not a member, so the
 * default value matches none of them.
 */
using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums
{
    public enum eActivityAction
    {
        [Description("R")]
        Run = 1,
        [Description("O")]
        RunAnotherForm = 2,
        [Description("W")]
        CallWebService = 3,
        [Description("A")]
        SendCommand = 4,
        [Description("F")]
        RefreshCurrentForm = 5,
        [Description("C")]
        Close = 6,
        [Description("S")]
        ChangeSubmitButtonLabelStop = 7,
        [Description("ST")]
        Stop = 8,
        [Description("RS")]
        RunSnippet = 9,
        [Description("RS1")]
        RunFormSnippet = 10
    }
}
