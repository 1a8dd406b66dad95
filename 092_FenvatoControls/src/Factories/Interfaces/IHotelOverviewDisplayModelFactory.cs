/*
 * Builds the overview display model for one HotelInfo domain object.
 */
using Fenvato.Controls.Models.Interfaces;
using Fenvato.Core.Domain;

namespace Fenvato.Controls.Factories.Interfaces
{
    public interface IHotelOverviewDisplayModelFactory
    {
        IHotelOverviewDisplayModel Create(HotelInfo hotel);
    }
}
