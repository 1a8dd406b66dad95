/*
 * Code-behind for the ancillary services edit control; it does nothing beyond loading the
 * control's XAML markup.
 */
namespace Fenvato.Common.Controls.AncillaryServices.Views
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class AncillaryServicesEditView : UserControl
    {
        #region Constructors and Destructors

        public AncillaryServicesEditView()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
