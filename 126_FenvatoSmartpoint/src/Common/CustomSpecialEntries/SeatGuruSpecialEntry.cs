/*
 * Sets Settings.Default.DisplaySeatGuru from the switch fixed at construction and prints the
 * matching resource message in the current terminal, always returning true.
 */
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    // Custom Special Entry
    // Switch on/off Seatguru
    internal class SeatGuruSpecialEntry : ISpecialEntry
    {
        /// <summary>
        /// Readonly: one instance always applies the same direction.
        /// </summary>
        private readonly Switch _switchOption;

        public enum Switch
        {
            On,
            Off
        }

        public SeatGuruSpecialEntry(Switch switchOption)
        {
            _switchOption = switchOption;
        }

        public bool Execute()
        {
            string message;
            switch (_switchOption)
            {
                case Switch.On:
                    Settings.Default.DisplaySeatGuru = true;
                    message = Properties.Resources.ENABLED_SEATGURU;
                    break;
                // Off is handled by default, so any value other than On, including one cast from
                // an out-of-range integer, turns the setting off.
                default:
                    Settings.Default.DisplaySeatGuru = false;
                    message = Properties.Resources.DISABLED_SEATGURU;
                    break;
            }
            UIHelper.Instance.ShowMessageInTerminal(message, UIHelper.Instance.CurrentTEControl);
            return true;
        }
    }
}
