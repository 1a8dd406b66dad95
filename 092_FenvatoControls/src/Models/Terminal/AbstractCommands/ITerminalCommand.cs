/*
 * Contract for one parsed terminal entry: the command word, its settable parameters, a Regex
 * pattern, validity with a message, and flags that tell the terminal how to treat it, such as
 * prefix use or a template refresh.
 */
using System.Text.RegularExpressions;

namespace Fenvato.Controls.Models.Terminal.AbstractCommands
{
    public interface ITerminalCommand
    {
        string Command { get; }
        string Parameters { get; set; }
        Regex Pattern { get; }
        string CommandText { get; }
        bool IsValid { get; }
        string InvalidMessage { get; }
        bool IsReadOnly { get; }
        bool AllowPrefix { get; }
        bool IsInvokingCommandTemplatesUpdate { get; }
        bool RequireIntegerParameter { get; }
        bool RequireTextSubstitutionOnFly { get; }
        bool RequireTravelerInformationDisplay { get; }
    }
}
