/*
 * Builds a fresh SmartpointCounterHeader on every read of Header. GTID and client ID come from
 * ConnectionsDataManager for the current Smartpoint control's connection type. SP and GD versions
 * come from InstalledVersionHelper, and sign-on ID and PCC come from the current terminal
 * control's session. Because of this, each access can block on terminal queries and file or
 * registry reads.
 */
using Fenvato.Marketplace.Instrumentation;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Instrumentation
{
    public static class InstrumentationHelper
    {
        public static SmartpointCounterHeader Header
        {
            get
            {
                SmartpointCounterHeader meta = new SmartpointCounterHeader
                {
                    Gtid = RetrieveGtid(),
                    ClientId = RetrieveClientId(),

                    SPVersion = InstalledVersionHelper.GetInstalledSmartpointVersion().ToString(),
                    GDVersion = InstalledVersionHelper.GetInstalledElsavanDesktopVersion()

                };

                try
                {
                    // SON and Pcc become empty when there is no current session or when the user
                    // is not signed on. Any other exception propagates to the caller of Header.
                    if (!UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.IsCurrentSessionNull)
                    {
                        meta.SON = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentSession.ActiveArea.SignOnIdentifier;
                        meta.Pcc = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc;
                    }
                    else
                    {
                        meta.SON = string.Empty;
                        meta.Pcc = string.Empty;
                    }
                }
                catch (TravelData.DesktopUserNotSignedOnException)
                {
                    meta.SON = string.Empty;
                    meta.Pcc = string.Empty;
                }

                return meta;
            }
        }

        private static string RetrieveGtid()
        {
            // Goes through the shared ConnectionsDataManager, so later calls for the same
            // connection reuse any non-empty cached value.
            return ConnectionsDataManager.Instance.GetGtid(UIHelper.Instance.CurrentSmartpointUserControl.CurrentConnectionType);
        }

        private static string RetrieveClientId()
        {
            return ConnectionsDataManager.Instance.GetClientId(UIHelper.Instance.CurrentSmartpointUserControl.CurrentConnectionType);
        }
    }
}
