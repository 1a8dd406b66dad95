/*
 * Code-behind for the ancillary details user control; it only loads the control's XAML.
 */
namespace Fenvato.Common.Controls.AncillaryServices.Views
{
    using System.Windows.Controls;

    public partial class AncillaryDetailsView : UserControl
    {
        #region Constructors and Destructors

        public AncillaryDetailsView()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
