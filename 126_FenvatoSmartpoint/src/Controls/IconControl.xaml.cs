using System.Windows;
using System.Windows.Controls;


namespace Fenvato.Smartpoint.Controls
{
    /// <summary>
    /// Interaction logic for IconControl.xaml
    /// </summary>
    public partial class IconControl : UserControl
    {
        public IconControl()
        {
            // Loads the XAML; the Layer_15 field is null until this runs.
            InitializeComponent();
        }
    }
}
