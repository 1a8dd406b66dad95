using System;

namespace Fenvato.GallaDor.Utils.Events
{
    /// <summary>
    /// EntriesBlockerStatusChangedEventArg
    /// </summary>
    /// <seealso cref="System.EventArgs" />
    public class EntriesBlockerStatusChangedEventArg : EventArgs
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsEnabled { get; set; }
    }
}
