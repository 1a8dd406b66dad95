/*
 * Keeps three strings as given; nothing here parses or compares them as times.
 */
namespace Fenvato.LocalData
{
    public class CheckInTime
    {
        public string Start { get; set; }
        public string End { get; set; }
        public string Time { get; set; }
    }
}
