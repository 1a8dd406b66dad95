using Fenvato.MvvmHelper.ViewModels;

namespace Fenvato.Smartpoint.Plugins.CarAvailability.ViewModels.LocationDescription
{
    /// <summary>
    /// The description of one car rental location, as handed to the extensions that add menu items
    /// to it.
    /// </summary>
    public class LocationDescriptionViewModel : SimpleViewModelBase
    {
    }
}
