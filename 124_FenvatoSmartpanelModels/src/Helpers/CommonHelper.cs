using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.TravelData;

namespace Fenvato.Smartpanel.Models.Helpers
{
    /// <summary>
    /// What the models ask of the current terminal connection.
    /// </summary>
    public static class CommonHelper
    {
        /// <summary>
        /// True when the current terminal is a host (GD) connection and the current user control
        /// is connected to Apollo.
        /// </summary>
        public static bool IsApolloConnection()
        {
            return UIHelper.Instance.CurrentTEControl.Connection.ConnectionType is GdConnection
                && UIHelper.Instance.CurrentSmartpointUserControl.Connection.ConnectionType.Gds == Gds.Apollo;
        }
    }
}
