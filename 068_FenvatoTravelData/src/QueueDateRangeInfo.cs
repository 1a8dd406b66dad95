namespace Fenvato.TravelData
{
    /// <summary>
    /// The name of a queue file and the number of PNR's on the queue.
    /// </summary>
    public sealed class QueueDateRangeInfo
    {
        /// <summary>
        /// Only this assembly creates instances. Name stays null if it is not set.
        /// </summary>
        internal QueueDateRangeInfo()
        {
        }        

        /// <summary>
        /// The queue file name.
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// The number of PNR's on the queue.
        /// </summary>
        public int PnrCount { get; internal set; }

        /// <summary>
        /// The queue file number.
        /// </summary>
        public int Number { get; internal set; }

    }
}
