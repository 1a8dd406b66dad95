using System;
using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.GallaDor.Utils
{
    /// <summary>
    /// TenantChangedEventArgs contains the new Tenant.
    /// </summary>
    public class TenantChangedEventArgs : EventArgs
    {
        #region properties
        /// <summary>
        /// Gets or sets the new selected Tenant.
        /// </summary>
        public Tenant NewTenant { get; set; } 
        #endregion
    }
}
