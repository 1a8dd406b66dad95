/*
 * Declares an exception with no extra state; its constructors forward an optional message and
 * inner exception to Exception.
 */
using System;

namespace Fenvato.Controls.Exceptions
{
    public class InvalidParametersException : Exception
    {
        public InvalidParametersException() { }
        public InvalidParametersException(string message) : base(message) { }
        public InvalidParametersException(string message, Exception inner) : base(message, inner) { }
    }
}
