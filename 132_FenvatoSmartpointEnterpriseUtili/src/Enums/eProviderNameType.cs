using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums
{
    /// <summary>
    /// Name of the providers. When adding one script should be run against all AppClients
    /// </summary>
    public enum eProviderNameType
    {
        /// <summary>
        /// Numbering starts at 1.
        /// </summary>
        [Description("AGENTIVITY")]
        Agentivity = 1,
        [Description("ETRACKER")]
        ETracker = 2,
        [Description("CUSTOM")]
        Custom = 3
    }
}
