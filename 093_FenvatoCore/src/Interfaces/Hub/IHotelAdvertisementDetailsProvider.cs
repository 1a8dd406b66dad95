using System.Collections.ObjectModel;

namespace Fenvato.Core.Interfaces.Hub
{
    /// <summary>
    /// Gives the terminal's reply lines for a hotel advertisement command.
    /// </summary>
    public interface IHotelAdvertisementDetailsProvider : IProvider
    {
        ReadOnlyCollection<string> GetHotelAdvertisementDetails(string command);
    }
}
