namespace Fenvato.DesktopHelper
{
    /// <summary>
    /// Reservation host environment to connect to.
    /// </summary>
    public enum HostSystem
    {
        Production,
        Copy,
        Test,

        /// <summary>The host web services (GWS).</summary>
        GWS,

        /// <summary>A satellite of the host web services.</summary>
        GWS_SATELLITE
    }

    /// <summary>
    /// Special characters in the host's terminal display.
    /// </summary>
    public enum SpecialCharacter
    {
        Unknown,
        Cross,
        Pillow,
        CommandStart,
        SOM,
        Tabstop,
        Asterisk,
        Colon,
        SemiColon,
        DollarSign
    }
}
