namespace Fenvato.Core.Domain.HotelRetailCommands
{
    /// <summary>
    /// Modifiers a hotel retail command can carry after its state.
    /// </summary>
    public enum HotelRetailCommandModifier
    {
        /// <summary>Sends the log to the Seq logger instead of the log file.</summary>
        SeqLoggingModifier
    }
}
