/*
 * Holds a start and end TextPointer range paired with a format string.
 */
using System;
using System.Windows.Documents;

namespace Fenvato.Smartpoint.Helpers
{
    class HighlightedFormat
    {
        internal TextPointer start;
        internal TextPointer end;
        internal String format;
    }
}
