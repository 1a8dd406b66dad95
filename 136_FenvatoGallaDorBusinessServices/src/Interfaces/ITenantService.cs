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
        /// <summary>Gets the current tenant logo. For disposing purposes the stream underlying the created image is not closed, however, it is advisable to do so when possible. WPF</summary>
        ImageSource GetCurrentTenantImage();

        /// <summary>Gets the current tenant.</summary>
        Tenant GetCurrentTenant();

        /// <summary>Check if the tenant is authorized for use of the Trip Quote product.</summary>
        bool IsTripQuoteProductAuthorized();

        /// <summary>Retrieves the PNR Builder setting for GVE with the specified tenant id.</summary>
        PnrBuilderSetting GetGlobalValuesOnEmulationSetting();

        /// <summary>Gets the email fields mapping for the tenant.</summary>
        System.Collections.Generic.List<EmailFieldsMapping> GetEmailFieldsMappingsForCurrentTenant();

        /// <summary>Determines whether global values are displayed for the given PCC and GDS.</summary>
        bool IsGlobalValuesDisplayed(string currentPCC, int currentGds);
    }
}
