/*
 * Holds one seat request as plain strings: the journey and segment it targets, the request type,
 * an explicit coach and place, and a preference type, value and level. No value is checked or
 * defaulted, and all start null.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class SeatPreference : ISeatPreference
    {
        public SeatPreference()
        {
        }

        // <RequestPreference JourneyReference="1001" SegmentReference="1001SG01">
        public string JourneyReference { get; set; }
        public string SegmentReference { get; set; }
        public string TypeRequest
        { get; set; }
        public string PlaceLabel
        { get; set; }
        public string CoachLabel
        { get; set; }
        public string PlaceAssignment
        { get; set; }
        public string PlacePreferenceType
        { get; set; }
        public string PlaceValue
        { get; set; }
        public string PlacePreferenceLevel
        { get; set; }
    }
}
