/*
 * Lists app client config types; notepad qualifiers, at zero, is the only member.
 */
using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums
{
    public enum eAppClientConfigTypes
    {
        [Description("Notepad Qualifiers")]
        NotepadQualifiers = 0
    }
}
