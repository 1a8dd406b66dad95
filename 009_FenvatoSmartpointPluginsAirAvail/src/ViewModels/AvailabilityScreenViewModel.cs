namespace Fenvato.Smartpoint.Plugins.AirAvailability.ViewModels
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Fenvato.MvvmHelper.ViewModels;
    using Fenvato.Smartpoint.Plugins.AirAvailability.Module.Highlighting.ViewModels;

    /// <summary>
    /// An availability answer shown in the terminal (the data context of its
    /// <see cref="Views.AvailabilityScreenView"/>): its lines, in the order shown.
    /// </summary>
    public class AvailabilityScreenViewModel : SimpleViewModelBase
    {
        public AvailabilityScreenViewModel(IEnumerable<AvailabilityLineViewModel> lines)
        {
            this.AvailLines = new ObservableCollection<AvailabilityLineViewModel>(lines);
        }

        /// <summary>
        /// Gets the lines of the screen, in the order shown.
        /// </summary>
        public ObservableCollection<AvailabilityLineViewModel> AvailLines { get; private set; }
    }
}
