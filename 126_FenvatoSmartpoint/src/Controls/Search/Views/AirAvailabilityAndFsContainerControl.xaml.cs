using System.Windows.Controls;

namespace Fenvato.Smartpoint.Controls.Search.Views
{
    /// <summary>
    /// The air availability / fare shopping search form (AirAvailabilityAndFsContainerViewModel).
    /// </summary>
    public partial class AirAvailabilityAndFsContainerControl : UserControl
    {
        public AirAvailabilityAndFsContainerControl()
        {
            InitializeComponent();
        }
    }
}
