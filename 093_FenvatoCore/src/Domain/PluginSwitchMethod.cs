namespace Fenvato.Core.Domain
{
    using System.ComponentModel;

    /// <summary>
    /// Methods of HRI on/off
    /// </summary>
    public enum PluginSwitchMethod
    {
        /// <summary>
        /// Unknown switch method
        /// </summary>
        [Description("")]
        Undefined,

        /// <summary>
        /// Switched via Elsavan Desktop
        /// </summary>
        [Description("Elsavan Desktop")]
        ElsavanDesktop,

        /// <summary>
        /// Switched via #HRITOGGLE command
        /// </summary>
        [Description("#HRITOGGLE command")]
        HriToggleCommand,

        /// <summary>
        /// Switched via #HOTELRETAILON/OFF command
        /// </summary>
        [Description("#HOTELRETAILON/OFF command")]
        HotelRetailOnOffCommand,

        /// <summary>
        /// Switched via #TOGGLEPLUGIN for ItineraryCommunications SP version
        /// </summary>
        [Description("#TOGGLEPLUGIN command")]
        TogglePluginSpCommand,

        /// <summary>
        /// Switch via HRI button for SP
        /// </summary>
        [Description("HRi Smartpoint on/off button")]
        SpHriButton,

        /// <summary>
        /// Switched via WorldSpan command
        /// </summary>
        [Description("WorldSpan command")]
        WorldSpanCommand
    }
}
