/*
 * Kinds of file-finishing identifier, each with display text; values start at 1, so zero names no
 * member.
 */
using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums.NonHostContent
{
    public enum FileFinishingIdentifierType
    {
        [Description("Elsavan Pcc")]
        ElsavanPcc = 1,

        [Description("Apollo Pcc")]
        ApolloPcc = 2,

        [Description("Marking")]
        Marking = 3
    }
}
