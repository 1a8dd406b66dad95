/*
 * Declares a plain exception type whose constructors only forward an optional message and inner
 * exception to Exception.
 */
using System;

namespace Fenvato.Controls.Exceptions
{
    public class InvalidCurrencyCodeException : Exception
    {
        public InvalidCurrencyCodeException() { }
        public InvalidCurrencyCodeException(string message) : base(message) { }
        public InvalidCurrencyCodeException(string message, Exception inner) : base(message, inner) { }
    }
}
