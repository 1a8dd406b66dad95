/*
 * Pairs a ClassOfService with a read-only cabin code; callers may raise change notifications.
 */
using Fenvato.TravelData;

namespace Fenvato.Smartpanel.Interfaces.Models.Air
{
    public interface ICabinClassModel
    {
        ClassOfService ClassOfService { get; set; }

        string CabinCode { get; }

        void OnPropertyChanged(string propertyName);
    }
}
