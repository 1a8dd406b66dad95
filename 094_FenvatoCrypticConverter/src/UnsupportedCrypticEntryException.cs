/*
 * An exception for cryptic input the converter cannot handle; the hotel parser raises it when
 * optional text is left unparsed. It can carry the command text, exposed read-only through
 * Command. Only the constructor taking both a message and a command sets it; otherwise Command
 * stays null.
 */
using System;
using System.Runtime.Serialization;

namespace Fenvato.CrypticConverter
{
    [Serializable]
    public class UnsupportedCrypticEntryException : Exception
    {
        private string command;
        public UnsupportedCrypticEntryException() { }
        public UnsupportedCrypticEntryException(string message) : base(message) { }
        public UnsupportedCrypticEntryException(string message, string command)
            : base(message)
        {
            this.command = command;
        }
        public UnsupportedCrypticEntryException(string message, Exception inner) : base(message, inner) { }
        protected UnsupportedCrypticEntryException(
          SerializationInfo info,
          StreamingContext context)
            : base(info, context) { }
        public string Command
        {
            get
            {
                return command;
            }
        }
    }
}
