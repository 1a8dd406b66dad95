using Fenvato.MvvmHelper.ViewModels;

namespace Fenvato.Smartpoint.Controls.Pnr.ViewModels
{
    /// <summary>
    /// Pnr Vendor Remark Run Vm 
    /// </summary>
    public class PnrVendorRemarkRunVM : SimpleViewModelBase
    {
        /// <summary>
        /// Pnr Vendor Remark Run Vm constructor
        /// </summary>
        /// <param name="information">Vendor remark information</param>
        public PnrVendorRemarkRunVM(string information)
        {
            // The text is stored once and raises no change notification, so the view shows
            // whatever was passed to the constructor.
            Information = information;
        }

        /// <summary>
        /// Property to get or set the information
        /// </summary>
        public string Information { get; set; }
    }
}
