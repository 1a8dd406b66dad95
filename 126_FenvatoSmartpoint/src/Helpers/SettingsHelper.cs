using System.Windows.Media;
using Fenvato.Smartpoint.Properties;

namespace Fenvato.Smartpoint.Helpers
{
    /// <summary>
    /// The program's settings the plug-ins read.
    /// </summary>
    public static class SettingsHelper
    {
        /// <summary>
        /// Whether a follow-up entry by line number (e.g. selecting from a list) applies to the
        /// list shown last by any plug-in rather than only to the plug-in's own list.
        /// </summary>
        public static bool ShareFollowupEntry
        {
            get { return Settings.Default.ShareFollowupEntry; }
        }

        /// <summary>
        /// Whether windows are drawn with transparency (AllowTransparencyInWindows: 0 off, 1 on,
        /// 2 when the graphics card renders in hardware).
        /// </summary>
        public static bool AllowTransparency
        {
            get
            {
                switch (Settings.Default.AllowTransparencyInWindows)
                {
                    case 1:
                        return true;
                    case 2:
                        return RenderCapability.Tier >> 16 == 2;
                    default:
                        return false;
                }
            }
        }

        /// <summary>The number of itinerary options a fare shopping answer shows at most.</summary>
        public static int FocalpointShoppingMaximumItineraryOptions
        {
            get { return Settings.Default.FocalpointShoppingMaximumItineraryOptions; }
        }

        /// <summary>Whether filing a fare for several passenger types asks the agent first.</summary>
        public static bool ShowPromptForMultiPtcFareFiling
        {
            get { return Settings.Default.ShowPromptForMultiPtcFareFiling; }
        }
    }
}
