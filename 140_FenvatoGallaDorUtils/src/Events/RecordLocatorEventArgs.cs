using System;

namespace Fenvato.GallaDor.Utils.Events
{
    /// <summary>
    /// Event arguments for event related to record locator.
    /// </summary>
    public class RecordLocatorEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the record locator.
        /// </summary>
        /// <value>
        /// The record locator.
        /// </value>
        public string RecordLocator { get; set; }
    }
}
