namespace Fenvato.Controls.Enums
{
    /// <summary>
    /// Specify searching direction in commands history.
    /// </summary>
    internal enum CommandHistoryDirection
    {
        /// <summary>
        /// Backward is the default value.
        /// </summary>
        Backward,
        Forward
    }
}
