/*
 * Content of the command-tag picker dialog; its caller sets a PKeysCommandsViewModel as
 * DataContext.
 */
using System.Windows.Controls;

namespace Fenvato.Smartpoint.Plugins.PKeys.Views
{
    public partial class PKeysCommandsView : UserControl
    {
        public PKeysCommandsView()
        {
            InitializeComponent();
        }
    }
}
