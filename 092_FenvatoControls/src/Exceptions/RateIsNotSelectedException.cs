/*
 * Defines an exception with no state of its own, forwarding an optional message and inner
 * exception to Exception.
 */
using System;

namespace Fenvato.Controls.Exceptions
{
    public class RateIsNotSelectedException : Exception
    {
        public RateIsNotSelectedException() { }
        public RateIsNotSelectedException(string message) : base(message) { }
        public RateIsNotSelectedException(string message, Exception inner) : base(message, inner) { }
    }
}
