/*
 * Lists modules numbered from one, each with a display description such as Shopping Broker.
 */
using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums
{
    /// <summary>
    /// Modules
    /// </summary>
    public enum eModules
    {
        [Description("MARKUP")]
        MARKUP = 1,
        [Description("Shopping Broker")]
        SHOPPINGBROKER = 2
    }
}
