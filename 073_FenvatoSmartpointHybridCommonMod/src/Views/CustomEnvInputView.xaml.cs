/*
 * Code-behind for a WPF user control; its constructor only builds the layout defined in XAML.
 */
using System.Windows.Controls;

namespace Fenvato.Smartpoint.HybridCommonModule.Views
{
    /// <summary>
    /// Interaction logic for CustomEnvInputView.xaml
    /// </summary>
    public partial class CustomEnvInputView: UserControl
    {
        public CustomEnvInputView()
        {
            InitializeComponent();
        }
    }
}
