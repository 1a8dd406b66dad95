/*
 * Code-behind of the login window; it only loads the window's XAML-defined content.
 */
using System.Windows;

namespace Fenvato.Marketplace.Client.App
{
    public partial class LoginWindow : Window
    {
        public LoginWindow()
        {
            InitializeComponent();
        }
    }
}
