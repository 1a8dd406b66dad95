using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Media;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Data.Interfaces;
using Fenvato.GallaDor.Utils.Logging;
using Fenvato.GallaDor.Business.Services;

namespace Fenvato.GallaDor.Business.Interfaces
{

    /// <summary>
    /// What <c>Fenvato.GallaDor.Business.Services.TenantService</c> offers its users (the services are resolved from the GallaDor container).
    /// </summary>
    public interface ITenantService
    {
        /// <summary>Gets the current tenant.</summary>
        Tenant GetCurrentTenant();

        /// <summary>Determines whether global values are displayed for the given PCC and GDS.</summary>
        bool IsGlobalValuesDisplayed(string currentPCC, int currentGds);
    }
}
