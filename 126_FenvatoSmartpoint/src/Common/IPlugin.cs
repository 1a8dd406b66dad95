namespace Fenvato.Smartpoint.Common
{
    /// <summary>
    /// A plug-in the host container loads and starts. <see cref="HostPlugin"/> is the base every
    /// plug-in derives from; the host keeps them in <c>CoreHelper.Plugins</c>.
    /// </summary>
    public interface IPlugin
    {
        /// <summary>
        /// Gets the plug-in name (the plug-in class name when the host names it).
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Starts the plug-in: the host calls it once, after the plug-in has been created.
        /// </summary>
        void Execute();

        /// <summary>
        /// Lets the plug-in hook the reset-to-defaults notification.
        /// </summary>
        void SubscribeOnResetToDefaults();

        /// <summary>
        /// Gets whether a terminal entry passes the plug-in's entry filters.
        /// </summary>
        bool TerminalEntryIsMatch(string terminalEntry);
    }
}
