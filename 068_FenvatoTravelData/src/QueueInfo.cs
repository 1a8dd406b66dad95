/*
 * Describes a queue by number, title, category, date range, PCC and GDS; only this assembly
 * constructs it.
 */
namespace Fenvato.TravelData
{
    public sealed class QueueInfo
    {
        internal QueueInfo()
        {
        }
        /// <summary>
        /// Null means no number was given.
        /// </summary>
        public int? QueueNumber { get; set; }
        public string QueueTitle { get; set; }
        public string QueueCategory { get; set; }
        public int? DateRange { get; set; }
        public string Pcc { get; set; }
        public string Gds { get; set; }
    }
}
