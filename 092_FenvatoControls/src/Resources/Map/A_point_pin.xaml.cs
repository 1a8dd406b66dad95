/*
 * Code-behind for a map pin user control; loads its XAML markup.
 */
using System.Windows.Controls;

namespace Fenvato.Controls.Resources.Map
{
    public partial class A_point_pin : UserControl
    {
        public A_point_pin()
        {
            InitializeComponent();
        }
    }
}
