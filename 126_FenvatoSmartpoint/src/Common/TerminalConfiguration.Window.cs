using System.Windows;

namespace Fenvato.Smartpoint.Common
{
    public partial class TerminalConfiguration
    {
        /// <summary>
        /// Gets or sets the terminal window the configuration belongs to.
        /// </summary>
        public Window Window { get; set; }
    }
}
