namespace Fenvato.Smartpoint.Plugins.PKeys
{
    /// <summary>
    /// List of PKey types enumeration
    /// </summary>
    public enum PKeyType
    {
        /// <summary>
        /// Represents a command
        /// </summary>
        Command,

        /// <summary>
        /// Represents a hotkey
        /// </summary>
        Hotkey,

        /// <summary>
        /// Represents a software plus
        /// </summary>
        SoftwarePlus,

        /// <summary>
        /// Represents a link for Browser
        /// </summary>
        Browser,

        /// <summary>
        /// Represents a PKey does not define
        /// </summary>
        None
    }
}
