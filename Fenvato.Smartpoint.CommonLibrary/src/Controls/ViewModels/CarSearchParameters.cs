using System;
using System.Collections.ObjectModel;
using System.Windows;
using Fenvato.Smartpoint.CommonLibrary.Model;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.CommonLibrary.Controls.ViewModels
{
    /// <summary>What a car search form opens with.</summary>
    public class CarSearchParameters
    {
        public Visibility VisibilityCar { get; set; }

        /// <summary>Visibility of the "use the arrival flight" option.</summary>
        public Visibility VisibilityCheck { get; set; }

        /// <summary>Pick-up date and time; null opens on today at 09:00.</summary>
        public DateTime? StartDate { get; set; }

        /// <summary>Drop-off date and time; null gives one day after pick-up.</summary>
        public DateTime? EndDate { get; set; }

        /// <summary>Corporate discount numbers found in the booking file; null when none.</summary>
        public ObservableCollection<DiscountNumber> DiscountNumberList { get; set; }

        /// <summary>Frequent renter numbers found in the booking file; null when none.</summary>
        public ObservableCollection<FrequentRenterNumber> FrequentRenterNumberList { get; set; }

        public CommunicationFactory CommunicationFact { get; set; }
    }
}
