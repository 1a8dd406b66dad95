using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Controls.Pnr.ViewModels
{
    /// <summary>
    /// Class for the heads of the itinerary segments
    /// </summary>
    public class SegmentVMBase : Fenvato.MvvmHelper.ViewModels.SimpleViewModelBase
    {


        #region Properties

        /// <summary>
        /// View Model of TravelData.Segment
        /// </summary>
        public Segment Segment { get; set; }

        #endregion


  }
}
