/*
 * Holds one seat request as plain strings: the journey and segment it targets, the coach and place
 * labels, and the assignment, preference type, value and level.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
  public interface ISeatPreference
  {
    string JourneyReference { get; set; }
    string SegmentReference { get; set; }
    string TypeRequest { get; set; }
    string PlaceLabel { get; set; }
    string CoachLabel { get; set; }
    string PlaceAssignment { get; set; }
    string PlacePreferenceType { get; set; }
    string PlaceValue { get; set; }
    string PlacePreferenceLevel { get; set; }
  }
}
