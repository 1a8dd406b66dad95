using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Data.Interfaces;
using Fenvato.GallaDor.Business.Services;

namespace Fenvato.GallaDor.Business.Interfaces
{

    /// <summary>
    /// What <c>Fenvato.GallaDor.Business.Services.TidParametersService</c> offers its users (the services are resolved from the GallaDor container).
    /// </summary>
    public interface ITidParametersService
    {
    }
}
