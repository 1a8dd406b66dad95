using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Enterprise.Comparers;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.Smartpoint.Enterprise.Utilities.Enums;
using Fenvato.TravelData.Factory;
using Fenvato.GallaDor.Data.Interfaces;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.GallaDor.Business.Services;

namespace Fenvato.GallaDor.Business.Interfaces
{

    /// <summary>
    /// What <c>Fenvato.GallaDor.Business.Services.ClientProfileService</c> offers its users (the services are resolved from the GallaDor container).
    /// </summary>
    public interface IClientProfileService
    {
    }
}
