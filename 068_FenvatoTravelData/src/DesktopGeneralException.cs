/*
 * Defines a serializable general exception with the standard message and inner-exception
 * constructors, plus an ErrorCode string that callers set after construction.
 */
using System;

namespace Fenvato.TravelData
{
    [Serializable()]
    public class DesktopGeneralException : Exception
    {
        #region Constructors
        public DesktopGeneralException()
        {
        }

        public DesktopGeneralException(String message)
            : base(message)
        {
        }

        public DesktopGeneralException(String message, Exception inner) 
            : base(message, inner)
        {
        }

        /// <summary>
        /// Used during deserialization; it restores only the base Exception data, so ErrorCode is
        /// not read back here.
        /// </summary>
        protected DesktopGeneralException(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// No constructor sets this, and GetObjectData stores only the base exception's data, so
        /// the value does not survive serialization.
        /// </summary>
        public string ErrorCode { get; set; }
        #endregion Properties


        /// <summary>
        /// Implements GetObjectData.
        /// </summary>
        /// <param name="info">Serialisation Information</param>
        /// <param name="context">Streaming Context</param>
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, 
            System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);   
        }
    }
}
