/*
 * Shows a window that closes itself when its button's click handler runs; the constructor loads
 * the window's markup through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Fenvato.Smartpoint
{
    /// <summary>
    /// Interaction logic for PopupWindow.xaml
    /// </summary>
    public partial class PopupWindow : Window
    {
        public PopupWindow()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
