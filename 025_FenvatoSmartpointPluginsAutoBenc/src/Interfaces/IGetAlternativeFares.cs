namespace Fenvato.Smartpoint.Plugins.AutoBenchmarking.Interfaces
{
    /// <summary>
    /// Contract for filling in cheaper alternative fares for the current booking.
    /// </summary>
    internal interface IGetAlternativeFares
    {
        /// <summary>
        /// Populates the alternative fares.
        /// </summary>
        void PopulateAlternativeFares();
    }
}
