/*
 * Declares a plain exception whose constructors pass an optional message and inner exception to
 * the base class.
 */
using System;

namespace Fenvato.Controls.Exceptions
{
    public class RateNotFoundException : Exception
    {
        public RateNotFoundException() { }
        public RateNotFoundException(string message) : base(message) { }
        public RateNotFoundException(string message, Exception inner) : base(message, inner) { }
    }
}
