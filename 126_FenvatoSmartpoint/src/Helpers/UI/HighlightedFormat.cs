/*
 * Pairs a start and end TextPointer range with a format string.
 */
using System.Windows.Documents;

namespace Fenvato.Smartpoint.Helpers.UI
{
    internal class HighlightedFormat
    {
        internal TextPointer end;
        internal string format;
        internal TextPointer start;
    }
}
