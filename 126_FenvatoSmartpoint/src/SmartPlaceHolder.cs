using System.Windows.Documents;

namespace Fenvato.Smartpoint
{
    /// <summary>
    /// An empty span that a screen puts after each of its lines, where content opened from that
    /// line (a decode, a sub-list) is later inserted.
    /// </summary>
    public class SmartPlaceHolder : Span
    {
    }
}
