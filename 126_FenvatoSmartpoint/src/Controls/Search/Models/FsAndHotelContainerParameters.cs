/*
 * Carries the settings for a shopping-and-hotel container: adult count, control type, optional
 * start and end dates, and a callback that takes the container's view model and returns a bool.
 */
using System;
using Fenvato.Smartpoint.Controls.Search.ViewModels;

namespace Fenvato.Smartpoint.Controls.Search.Models
{
    public class FsAndHotelContainerParameters
    {
        public FsAndHotelContainerParameters()
        {
        }

        public int AdultsCount
        {
            get;
            set;
        }

        public AirAvailabilityAndFsControlType ControlType
        {
            get;
            set;
        }

        public DateTime? StartDate
        {
            get;
            set;
        }

        public DateTime? EndDate
        {
            get;
            set;
        }

        public Func<FsAndHotelContainerViewModel, bool> SearchCallbackFunc
        {
            get;
            set;
        }
    }
}
