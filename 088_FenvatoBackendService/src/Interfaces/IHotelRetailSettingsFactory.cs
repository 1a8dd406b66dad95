/*
 * Declares creation of hotel retail settings from a backend service response.
 */
using Fenvato.BackendService.Models.Response;
using Fenvato.Core.Settings.Interfaces;

namespace Fenvato.BackendService.Interfaces
{
    public interface IHotelRetailSettingsFactory
    {
        IHotelRetailSettings Create(BackendServiceResponse response);
    }
}
