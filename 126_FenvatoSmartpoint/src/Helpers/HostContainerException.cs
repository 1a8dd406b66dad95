/*
 * Exception type that adds no fields; each constructor forwards to the matching Exception base
 * constructor.
 */
using System;

namespace Fenvato.Smartpoint.Helpers
{
    public class HostContainerException : Exception
    {
        public HostContainerException()
        {
        }

        public HostContainerException(string message) : base(message)
        {            
        }

        /// <summary>
        /// Keeps the causing exception as InnerException, so its details are preserved when this
        /// one is thrown.
        /// </summary>
        public HostContainerException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
