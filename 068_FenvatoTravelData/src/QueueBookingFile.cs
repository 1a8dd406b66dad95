/*
 * Holds one queued booking's locator, traveler name, optional travel date and error message.
 */
namespace Fenvato.TravelData
{
    public class QueueBookingFile
    {
        public string RecordLocator { get; internal set; }

        public string TravelerName { get; internal set; }

        public string ErrorMessage { get; internal set; }
        
        public System.DateTime? TravelDate { get; internal set; }

        /// <summary>
        /// Returns RecordLocator alone, so the result is null when no locator was set.
        /// </summary>
        public override string ToString()
        {
            return RecordLocator;
        }
    }
}
