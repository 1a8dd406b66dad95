using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Data.Interfaces;
using Fenvato.GallaDor.Business.Services;

namespace Fenvato.GallaDor.Business.Interfaces
{

    /// <summary>
    /// What <c>Fenvato.GallaDor.Business.Services.TqEmailService</c> offers its users (the services are resolved from the GallaDor container).
    /// </summary>
    public interface ITqEmailService
    {
        /// <summary>Returns null when no tenant is current. Otherwise returns that tenant's e-mails from the repository.</summary>
        List<TqEmail> GetTqEmailsForCurrentTenant();
    }
}
