/*
 * Declares an exception with nothing of its own; the three constructors hand an optional message
 * and inner exception to Exception.
 */
using System;

namespace Fenvato.Controls.Exceptions
{
    public class CreditCardInfoInvalidException : Exception
    {
        public CreditCardInfoInvalidException() { }
        public CreditCardInfoInvalidException(string message) : base(message) { }
        public CreditCardInfoInvalidException(string message, Exception inner) : base(message, inner) { }
    }
}
