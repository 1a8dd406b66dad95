namespace Fenvato.Smartpoint.Plugins.AirSell.ViewModels
{
    using System.Collections.ObjectModel;
    using Fenvato.MvvmHelper.ViewModels;
    using Fenvato.TravelData;

    /// <summary>
    /// The answer to a sell of air segments.
    /// </summary>
    public class SellResponseViewModel : SimpleViewModelBase
    {
        public SellResponseViewModel(Collection<AirSegment> segments, BookingFileResponse response)
        {
        }
    }
}
