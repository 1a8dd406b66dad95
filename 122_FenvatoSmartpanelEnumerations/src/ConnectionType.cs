/*
 * Connection counts whose Description strings match their implicit values 0 through 3.
 */
using System.ComponentModel;

namespace Fenvato.Smartpanel.Enumerations
{
    public enum ConnectionType
    {
        /// <summary>
        /// Reordering members would break the match between each integer value and its Description
        /// text.
        /// </summary>
        [Description("0")]
        CeroConnections,
        [Description("1")]
        OneConnection,
        [Description("2")]
        TwoConnections,
        [Description("3")]
        ThreeConnections
    }
}
