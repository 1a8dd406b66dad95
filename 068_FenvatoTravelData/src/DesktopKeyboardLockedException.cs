/*
 * Defines a serializable exception with no fields of its own, offering the standard message and
 * inner-exception constructors.
 */
using System;

namespace Fenvato.TravelData
{
    [Serializable()]
    public class DesktopKeyboardLockedException : Exception
    {
        #region Constructors
        public DesktopKeyboardLockedException()
        {
        }

        public DesktopKeyboardLockedException(String message)
            : base(message)
        {
        }

        public DesktopKeyboardLockedException(String message, Exception inner) 
            : base(message, inner)
        {
        }

        /// <summary>
        /// Deserialization needs only the base Exception data, since this type adds no fields.
        /// </summary>
        protected DesktopKeyboardLockedException(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
        #endregion Constructors
    }
}
