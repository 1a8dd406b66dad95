/*
 * Constructs a control derived from ValidationUserControl by loading its XAML content, with no
 * logic added here.
 */
using Fenvato.MvvmHelper;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Views
{
    /// <summary>
    /// Interaction logic for RailModifiersView.xaml
    /// </summary>
    public partial class RailModifiersView : ValidationUserControl
    {
        public RailModifiersView()
        {
            InitializeComponent();
        }
    }
}
