using System;

namespace Fenvato.GallaDor.Utils
{
    /// <summary>
    /// TenantTokenChangedEventArgs contains the new Tenant Token.
    /// </summary>
    public class TenantTokenChangedEventArgs : EventArgs
    {
        #region properties
        /// <summary>
        /// Gets or sets the new Tenant Token.
        /// </summary>
        public string NewToken { get; set; } 
        #endregion
    }
}
