/*
 * Declares a serializable exception that adds no data; its constructors only pass their message,
 * inner exception or serialized data to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Fenvato.TravelData
{
    [Serializable]
    public class ModuleNotFoundException: Exception
    {
        public ModuleNotFoundException()
        {
        }

        public ModuleNotFoundException(string message)
            : base(message)
        {
        }

        public ModuleNotFoundException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Used when a serialized instance is read back.
        /// </summary>
        protected ModuleNotFoundException(
          SerializationInfo info,
          StreamingContext context)
            : base(info, context)
        {
        }
    }
}
