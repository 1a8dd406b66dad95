using System.Windows.Controls;

namespace Fenvato.Smartpoint.Plugins.ServiceSegments.Views
{
    /// <summary>
    /// The service segment dialog; it binds to a ServiceSegmentsViewModel.
    /// </summary>
    public partial class ServiceSegmentsView : UserControl
    {
        public ServiceSegmentsView()
        {
            InitializeComponent();
        }
    }
}
