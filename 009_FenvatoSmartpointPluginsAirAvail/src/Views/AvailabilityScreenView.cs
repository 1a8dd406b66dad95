namespace Fenvato.Smartpoint.Plugins.AirAvailability.Views
{
    using Fenvato.Smartpoint.Plugins.AirAvailability.ViewModels;

    /// <summary>
    /// An availability answer as a block of the terminal document; its data context is the
    /// <see cref="AvailabilityScreenViewModel"/> that holds the lines.
    /// </summary>
    public class AvailabilityScreenView : SmartParagraph
    {
        public AvailabilityScreenView(AvailabilityScreenViewModel viewModel)
        {
            this.DataContext = viewModel;
        }
    }
}
