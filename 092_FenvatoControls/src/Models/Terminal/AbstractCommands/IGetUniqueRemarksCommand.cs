/*
 * Exposes remark categories as a list; it does not extend ITerminalCommand.
 */
using System.Collections.Generic;

namespace Fenvato.Controls.Models.Terminal.AbstractCommands
{
    public interface IGetUniqueRemarksCommand
    {
        List<string> RemarkCategories { get; }
    }
}
