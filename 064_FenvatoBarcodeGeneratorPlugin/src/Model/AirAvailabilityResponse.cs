/*
 * Wraps a parsed availability reply for callers. Callers read it through public read-only
 * properties, while setters and the two backing lists are internal so only this assembly fills it
 * in.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData;

namespace Fenvato.Barcode.Generator.Plugin.Model
{
    /// <summary>
    /// This resposnse object wraps the information in the native XML availability response,
    /// and also adds some additional useful fields.
    /// </summary>
    public sealed class AirAvailabilityResponse
    {
        /// <summary>
        /// The constructor is internal, so only this assembly creates instances. It always starts
        /// SegmentList empty so that Segments never sees a null list.
        /// </summary>
        internal AirAvailabilityResponse()
        {
            SegmentList = new List<AirSegment>();
        }

        public string MoreAvailabilityToken { get; internal set; }

        public WarningMessage WarningMessage { get; internal set; }
        public ReadOnlyCollection<string> InfoMessages { get; internal set; }

        /// <summary>
        /// Each read wraps the current SegmentList in a new read-only view. Later changes to that
        /// list show through the view.
        /// </summary>
        public ReadOnlyCollection<AirSegment> Segments => SegmentList.AsReadOnly();

        public ReadOnlyCollection<AirVendor> BlacklistedCarriers { get; internal set; }

        public string FactoryName { get; internal set; }

        public TravelScreenPreferences TravelScreenPreferences { get; internal set; }

        public ReadOnlyCollection<string> AdvertisingHeadlines { get; internal set; }

        public string WarningText { get; internal set; }

        /// <summary>
        /// This list is not initialised here, so it stays null until a parser assigns it.
        /// </summary>
        internal List<SegmentTimeTable> SegementTimeTableList { get; set; }

        internal List<AirSegment> SegmentList { get; set; }
    }
}
