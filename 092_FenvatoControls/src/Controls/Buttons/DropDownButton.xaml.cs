/*
 * A user control with no code-behind logic beyond loading its XAML markup.
 */
using System.Windows.Controls;

namespace Fenvato.Controls.Controls.Buttons
{
    public partial class DropDownButton : UserControl
    {
        public DropDownButton()
        {
            InitializeComponent();
        }
    }
}
