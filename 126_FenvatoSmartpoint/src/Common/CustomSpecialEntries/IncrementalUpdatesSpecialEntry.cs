/*
 * Stores the on/off flag given at construction in Settings.Default.IncrementalUpdatesEnabled,
 * saves it, and prints the matching message in the given terminal; it always returns true.
 */
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    class IncrementalUpdatesSpecialEntry : ISpecialEntry
    {
        private bool turnOn;
        private TEControl teControl;

        public IncrementalUpdatesSpecialEntry(TEControl teControl, bool turnOn)
        {
            this.teControl = teControl;
            this.turnOn = turnOn;
        }

        public bool Execute()
        {
            Settings.Default.IncrementalUpdatesEnabled = turnOn;
            // Save writes the user settings out, so the flag outlives the current run.
            Settings.Default.Save();
            
            string message = turnOn ? Properties.Resources.INCREMENTAL_UPDATES_ENABLED: Properties.Resources.INCREMENTAL_UPDATES_DISABLED ;
            UIHelper.Instance.ShowMessageInTerminal(message, this.teControl  );

            return true;
        }
    }
}
