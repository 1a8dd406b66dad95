/*
 * Plain data holder for one parsed fare component line: its index, its start and end locations,
 * its fare basis and any trailing text.
 */
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.FareComponentDisplay
{
    public class FareComponent
    {
        public int IndexNumber { get; set; }
        public IataLocation StartAirport { get; set; }
        public IataLocation EndAirport { get; set; }
        public string FareBasis { get; set; }
        /// <summary>
        /// PEN, NVA, PUA etc
        /// </summary>
        public string AdditionalInfo { get; set; }
    }
}
