/*
 * Exception type carrying only a message, handed unchanged to Exception.
 */
using System;

namespace Fenvato.TravelData.ContentBroker.Exceptions
{
    public class RchException : Exception
    {
        public RchException(string message)
            : base(message)
        { }
    }
}
