using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData.Helpers;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    /// <summary>
    /// Enable Fiddler interception on Traffic Debugging Mode
    /// </summary>
    public class EnableFiddlerSpecialEntry : ISpecialEntry
    {
        /// <summary>
        /// Keeps no state; the effect is a process-wide static flag.
        /// </summary>
        public EnableFiddlerSpecialEntry()
        {

        }

         /// <summary>
        /// Enable fiddler trafic dubunggin mode
        /// </summary>
        public bool Execute()
        {
            // The flag is static and not saved, so it lasts only until the process ends.
            CommonHelper.EnableFiddlerOnProduction = true;
            UIHelper.Instance.ShowMessageInTerminal(Resources.EnableFiddlerSpecialEntry, UIHelper.Instance.CurrentTEControl, true);
            return true;
        }
    }
}
