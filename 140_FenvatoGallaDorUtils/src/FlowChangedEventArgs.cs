using System;
using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.GallaDor.Utils
{
    /// <summary>
    /// FlowChangedEventArgs contains the new Flow.
    /// </summary>
    public class FlowChangedEventArgs : EventArgs
    {
        #region properties
        /// <summary>
        /// Gets or sets the new selected Corporate Account.
        /// </summary>
        public CorporateAccount NewFlow { get; set; } 
        #endregion
    }
}
