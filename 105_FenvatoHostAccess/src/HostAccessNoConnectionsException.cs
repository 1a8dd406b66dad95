/*
 * Exception with a parameterless constructor and one that passes a message to Exception.
 */
using System;

namespace Fenvato.HostAccess
{
    public class HostAccessNoConnectionsException : Exception
    {
        public HostAccessNoConnectionsException()
        {
        }

        public HostAccessNoConnectionsException(string message)
            : base(message)
        {
        }
        
    }
}
