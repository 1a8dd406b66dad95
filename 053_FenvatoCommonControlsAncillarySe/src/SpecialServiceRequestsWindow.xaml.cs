/*
 * Code-behind for the special service requests window; apart from loading its XAML, it only lets
 * the user drag the window by its title area.
 */
namespace Fenvato.Common.Controls.AncillaryServices
{
    using System.Windows;
    using System.Windows.Input;

    public partial class SpecialServiceRequestsWindow : Window
    {
        #region Constructors and Destructors

        public SpecialServiceRequestsWindow()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Methods

        private void OnTitleMouseMove(object sender, MouseEventArgs e)
        {
            // DragMove needs the left button held down.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        #endregion
    }
}
