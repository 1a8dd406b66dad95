/*
 * Read-only view of the selected hotel identifier, its availability and the selected rate plan.
 */
using Fenvato.Core.Interfaces;

namespace Fenvato.Controls.Services.HotelState
{
    public interface IModelStateService
    {
        IHotelIdentifier SelectedHotelIdentifier { get; }

        bool IsHotelAvailable { get; }
        string SelectedRatePlan { get; }
    }
}
