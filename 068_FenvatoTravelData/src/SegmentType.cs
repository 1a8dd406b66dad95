/*
 * Lists the kinds of booking file segment, each paired with the display text held in its
 * Description attribute.
 */
using System.ComponentModel;

namespace Fenvato.TravelData
{
    /// <summary>
    /// The kind of a booking file segment; each segment class answers one of these.
    /// </summary>
    public enum SegmentType
    {
        /// <summary>
        /// Other is declared first and so has value 0, which also makes it the value of
        /// default(SegmentType).
        /// </summary>
        [Description("Other")]
        Other,
        [Description("Air")]
        Air,
        [Description("Open air")]
        OpenAir,
        [Description("Arrival unknown")]
        ArrivalUnknown,
        [Description("ARNK")]
        Arnk,
        [Description("Car rental")]
        CarRental,
        [Description("Car")]
        Car,
        [Description("Hotel")]
        Hotel,
        [Description("Cruise")]
        Cruise,
        [Description("Train")]
        Train,
        /// <summary>
        /// The display text here is "Rail", not the member name.
        /// </summary>
        [Description("Rail")]
        RailContentHub,
        [Description("Due or paid")]
        DueOrPaid,
        [Description("Due")]
        Due,
        [Description("Itinerary remark")]
        ItineraryRemark,
        [Description("Special service")]
        SpecialService
    }
}
