/*
 * Defines an exception type with no members of its own; each constructor passes its message and
 * inner exception to Exception.
 */
using System;

namespace Fenvato.Controls.Exceptions
{
    public class BookingFailureException : Exception
    {
        public BookingFailureException() { }
        public BookingFailureException(string message) : base(message) { }
        public BookingFailureException(string message, Exception inner) : base(message, inner) { }
    }
}
