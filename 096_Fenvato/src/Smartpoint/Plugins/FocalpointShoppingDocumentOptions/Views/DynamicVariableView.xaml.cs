/*
 * Code-behind for the dynamic variable dialog; its constructor only loads the XAML markup through
 * InitializeComponent.
 */
namespace Fenvato.Smartpoint.Plugins.FocalpointShoppingDocumentOptions.Views
{
    using System.Windows.Controls;
    
    /// <summary>
    /// Interaction logic for DynamicVariableView.xaml
    /// </summary>
    public partial class DynamicVariableView : UserControl
    {
        public DynamicVariableView()
        {
            InitializeComponent();
        }
    }
}
