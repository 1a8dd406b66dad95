namespace Fenvato.Smartpoint.Plugins.AirSell.ViewModels
{
    using System.Collections.ObjectModel;
    using Fenvato.MvvmHelper.ViewModels;
    using Fenvato.TravelData;

    /// <summary>
    /// The answer to a sell of air segments as the terminal shows it: the segments with their
    /// sell replies, or the host's error messages when the booking was refused.
    /// </summary>
    public class SellResponseViewModel : SimpleViewModelBase
    {
        public SellResponseViewModel(Collection<AirSegment> segments, BookingFileResponse response)
        {
            this.Segments = new ReadOnlyCollection<AirSegment>(segments);
            this.ErrorMessages = response.ErrorMessages ?? new ReadOnlyCollection<string>(new string[0]);
        }

        /// <summary>
        /// Gets the segments sold, each with its sell reply lines.
        /// </summary>
        public ReadOnlyCollection<AirSegment> Segments { get; private set; }

        /// <summary>
        /// Gets the error messages of the booking; empty when it was accepted.
        /// </summary>
        public ReadOnlyCollection<string> ErrorMessages { get; private set; }
    }
}
