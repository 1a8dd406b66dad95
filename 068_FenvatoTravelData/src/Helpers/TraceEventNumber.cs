namespace Fenvato.TravelData.Helpers
{
    /// <summary>
    /// Indicates the ranges available for designating user defined event codes.
    /// </summary>
    internal enum TraceEventNumber
    {
        /// <summary>
        /// The other members start ranges 1000 apart. A code is the base plus an offset below 1000;
        /// for example, Warning + 5 gives 2005.
        /// </summary>
        None = 0,

        /// <summary>
        /// The numeric value to reserve for signifying an event as being
        /// logged by an update calling function.
        /// </summary>
        Transaction = 1000,

        /// <summary>
        /// The numeric value to reserve for signifying an event as a non-fatal
        /// exception occurred in a function.
        /// </summary>
        Warning = 2000,

        /// <summary>
        /// The numeric value to reserve for signifying an event as occurring
        /// during an exception handler.
        /// </summary>
        Error = 3000
    }
}
