using Fenvato.MvvmHelper.ViewModels;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Controls.Pnr.ViewModels
{
    /// <summary>
    /// Summary description for PnrCorporateIdentificationLine.
    /// </summary>
    public class PnrCorporateIdentificationLineVM : SimpleViewModelBase
    {
        /// <summary>
        /// PNR Corporate Identification Line View Model constructor
        /// </summary>
        /// <param name="corporateId">Corporate identification</param>
        public PnrCorporateIdentificationLineVM(CorporateIdentification corporateId)
        {
            // The line only holds the identification object for binding; it has no command and
            // raises no change notification.
            CorporateId = corporateId;
        }

        /// <summary>
        /// Gets CorporateId Object
        /// </summary>
        public CorporateIdentification CorporateId { get; set; }
    }
}
