using System.Collections.Generic;
using System.Linq;
using Fenvato.GallaDor.Framework.PnrServices.Validators;
using Fenvato.TravelData;
using Fenvato.GallaDor.Framework.PnrServices;

namespace Fenvato.GallaDor.Framework.Interfaces
{

    /// <summary>
    /// What <c>Fenvato.GallaDor.Framework.PnrServices.PnrValidationService</c> offers its users (the services are resolved from the GallaDor container).
    /// </summary>
    public interface IPnrValidationService
    {
    }
}
