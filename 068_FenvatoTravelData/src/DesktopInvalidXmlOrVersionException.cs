/*
 * Defines a serializable exception that can carry a transaction version string with its message.
 * GetObjectData writes the version under the "TransactionVersion" key and the serialization
 * constructor reads it back under the same key, so the two names must match.
 */
using System;

namespace Fenvato.TravelData
{
    [Serializable()]
    public class DesktopInvalidXmlOrVersionException : Exception
    {
        #region Properties

        public string TransactionVersion { get; private set; }

        #endregion Properties
        #region Constructors
        public DesktopInvalidXmlOrVersionException()
        {
        }

        public DesktopInvalidXmlOrVersionException(String message)
            : base(message)
        {
        }

        /// <summary>
        /// This is the only public constructor that sets TransactionVersion; the others leave it
        /// null.
        /// </summary>
        public DesktopInvalidXmlOrVersionException(String message, string transactionVersion)
            : base(message)
        {
            TransactionVersion = transactionVersion;
        }

        

        public DesktopInvalidXmlOrVersionException(String message, Exception inner)
            : base(message, inner)
        {
        }

        protected DesktopInvalidXmlOrVersionException(System.Runtime.Serialization.SerializationInfo info, 
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // SerializationInfo.GetString throws SerializationException when the entry is missing,
            // so data written without this key cannot be deserialized.
            TransactionVersion = info.GetString("TransactionVersion");
        }
        #endregion Constructors
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            if (info == null)
            {
                throw new System.ArgumentNullException("info");
            }
            base.GetObjectData(info, context);
            info.AddValue("TransactionVersion", this.TransactionVersion);
        }
    }
}
