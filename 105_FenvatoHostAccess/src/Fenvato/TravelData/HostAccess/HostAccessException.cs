/*
 * Declares an exception type whose only constructor takes a message.
 */
using System;


namespace Fenvato.TravelData.HostAccess
{
    public class HostAccessException: Exception
    {
        public HostAccessException(string message)
            : base(message)
        {
        }

    

    }
}
