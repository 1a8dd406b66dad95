/*
 * Holds a command's name and tooltip text as a pair of settable strings; the constructor only
 * copies its two arguments, with no checks on null or empty values.
 */
using Fenvato.Core.Domain;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services.Interfaces;
using Fenvato.HotelRetail.Logging;

namespace Fenvato.Controls.Services.CommandHandling.Common
{
    public class TravelerInfoCommand
    {
        public TravelerInfoCommand(string commandName, string commandTooltip)
        {
            CommandName = commandName;
            CommandTooltip = commandTooltip;
        }

        public string CommandName { get; set; }

        public string CommandTooltip { get; set; }
    }
}
