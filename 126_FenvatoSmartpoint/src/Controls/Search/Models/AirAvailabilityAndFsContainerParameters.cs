/*
 * Carries the settings for an air availability and shopping container: control type, optional
 * start and end dates, and the search callback to run.
 */
using System;
using Fenvato.Smartpoint.CommonLibrary.Controls.CalendarViewer.ViewModels;

namespace Fenvato.Smartpoint.Controls.Search.Models
{
    public class AirAvailabilityAndFsContainerParameters
    {
        public AirAvailabilityAndFsContainerParameters()
        {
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

        /// <summary>
        /// Matches the signature of both AirAvailabilityAndFsSearchHelper search methods that take
        /// a view model and a terminal.
        /// </summary>
        public Func<AirAvailabilityAndFsViewModel, TEControl, bool> SearchCallbackFunc
        {
            get;
            set;
        }
    }
}
