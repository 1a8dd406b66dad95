/*
 * Clears PluginHelper's license data and reports in the terminal how many milliseconds that took.
 * The message tells the user to log out and back in to reload the Marketplace plugins.
 */
using System.Diagnostics;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    internal class MarketplaceUncertifyAllSpecialEntry : ISpecialEntry
    {
        #region Fields

        private TEControl teControl;

        #endregion

        #region Constructors

        #endregion

        #region Methods
        public MarketplaceUncertifyAllSpecialEntry(TEControl teControl)
        {
            this.teControl = teControl;
        }

        public bool Execute()
        {
            // The stopwatch brackets only ClearLicenseData, so the reported time excludes showing
            // the message.
            Stopwatch sw = new Stopwatch();
            sw.Start();
            PluginHelper.Instance.ClearLicenseData();
            sw.Stop();

            UIHelper.Instance.ShowMessageInTerminal("Plugin Data cleared, time taken(ms): " + sw.ElapsedMilliseconds + ". Logout and log back in to reload the Marketplace plugins.", teControl, true);

            return true;
        }
        #endregion
    }
}
