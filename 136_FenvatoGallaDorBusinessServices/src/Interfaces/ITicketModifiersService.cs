using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Data.Interfaces;
using Fenvato.GallaDor.Business.Services;

namespace Fenvato.GallaDor.Business.Interfaces
{

    /// <summary>
    /// What <c>Fenvato.GallaDor.Business.Services.TicketModifiersService</c> offers its users (the services are resolved from the GallaDor container).
    /// </summary>
    public interface ITicketModifiersService
    {
        /// <summary>Returns null when there is no current flow. Otherwise it returns whatever the repository gives for that flow id.</summary>
        TicketModifier GetTicketModifiersForCurrentFlow();
    }
}
