/*
 * Pairs a FareType with a read-only fare code; callers may raise change notifications.
 */
using Fenvato.Smartpanel.Enumerations;

namespace Fenvato.Smartpanel.Interfaces.Models.Air
{
    public interface IFareTypeModel
    {
        string FareCode { get; }

        FareType FareType { get; set; }

        void OnPropertyChanged(string propertyName);
    }
}
