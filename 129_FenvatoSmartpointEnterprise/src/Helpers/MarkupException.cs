/*
 * Exception subclass that only passes a message to the base Exception.
 */
using System;

namespace Fenvato.Smartpoint.Enterprise.Helpers
{
    class MarkupException : Exception
    {
        public MarkupException(string message) : base(message)
        {

        }
    }
}
