/*
 * Pairs an index number with a CommRatePerVal string; only this assembly sets them.
 */
namespace Fenvato.TravelData
{
    public class HotelRateExtension
	{
	    public int IndexNumber { get; internal set; }
		public string CommRatePerVal { get; internal set; }
	}
}
