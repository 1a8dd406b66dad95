/*
 * Declares a plain exception type; its three constructors forward an optional message and inner
 * exception to Exception.
 */
using System;

namespace Fenvato.Controls.Exceptions
{
    public class NonSelectedHotelException : Exception
    {
        public NonSelectedHotelException() { }
        public NonSelectedHotelException(string message) : base(message) { }
        public NonSelectedHotelException(string message, Exception inner) : base(message, inner) { }
    }
}
