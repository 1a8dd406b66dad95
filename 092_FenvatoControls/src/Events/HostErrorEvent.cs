/*
 * Bundles one or more error messages and an optional exception as an IControlEvent.
 */
using System;
using System.Collections.Generic;

namespace Fenvato.Controls.Events
{
    public class HostErrorEvent : IControlEvent
    {
        public HostErrorEvent(List<string> errorMessages, Exception originalException = null)
        {
            ErrorMessages = errorMessages;
            OriginalException = originalException;
        }

        /// <summary>
        /// Wraps the single message in a one-item list and delegates, so both constructors expose
        /// messages alike.
        /// </summary>
        public HostErrorEvent(string errorMessage, Exception originalException = null)
            : this(new List<string> { errorMessage }, originalException)
        {
        }

        public IEnumerable<string> ErrorMessages { get; }

        public Exception OriginalException { get; }

        /// <summary>
        /// Rebuilt on each read; e.g. messages "A" and "B" give "A", a newline, then "B".
        /// </summary>
        public string CompleteErrorMessage => string.Join(Environment.NewLine, ErrorMessages);
    }
}
