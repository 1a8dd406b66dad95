/*
 * Exception type for parse failures, with the usual three constructors passing message and inner
 * exception to Exception.
 */
using System;

namespace Fenvato.Core.Services.SearchParser.Exceptions
{
    public class ParseException : Exception
    {
        public ParseException()
        {
        }

        public ParseException(string message) : base(message)
        {
        }

        public ParseException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
