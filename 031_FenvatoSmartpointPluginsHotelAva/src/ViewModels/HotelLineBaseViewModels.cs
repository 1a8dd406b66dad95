using System.Collections.Generic;
using Fenvato.MvvmHelper.ViewModels;

namespace Fenvato.Smartpoint.Plugins.HotelAvailability.ViewModels
{
    /// <summary>
    /// One hotel line of an availability display, as a hotel extension draws it.
    /// </summary>
    public class HotelAvailabilityLineBaseViewModel : SimpleViewModelBase
    {
    }

    /// <summary>
    /// One line of a similar-names display (places matching a search), as a hotel extension draws it.
    /// </summary>
    public class SimilarNameLineBaseViewModel : SimpleViewModelBase
    {
    }

    /// <summary>
    /// One line of a hotel index display, as a hotel extension draws it.
    /// </summary>
    public class HotelIndexBaseViewModel : SimpleViewModelBase
    {
    }

    /// <summary>
    /// One keyword line of a hotel description, as a hotel extension draws it.
    /// </summary>
    public class HotelKeywordLineBaseViewModel : SimpleViewModelBase
    {
    }

    /// <summary>
    /// One room-rate line of a hotel's rooms display, with the action links the hotel extensions
    /// add to it.
    /// </summary>
    public class HotelRoomRatesLineBaseViewModel : SimpleViewModelBase
    {
        /// <summary>
        /// Gets or sets the action links of the line; null until an extension sets them.
        /// </summary>
        public List<RoomRateActionBase> CustomActions { get; set; }
    }

    /// <summary>
    /// An action link on a room-rate line; its view is named by the derived class's View attribute.
    /// </summary>
    public abstract class RoomRateActionBase : SimpleViewModelBase
    {
    }
}
