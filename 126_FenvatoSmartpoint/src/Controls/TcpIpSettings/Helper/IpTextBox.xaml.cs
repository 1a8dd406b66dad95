/*
 * Declares a user control whose look comes entirely from a theme style keyed by its own type.
 */
using System.Windows;
using System.Windows.Controls;

namespace Fenvato.Smartpoint.Controls.TcpIpSettings.Helper
{
    public class IpTextBox : UserControl
    {
        static IpTextBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(IpTextBox),
                new FrameworkPropertyMetadata(typeof(IpTextBox)));
        }

        public IpTextBox()
        {
        }
    }
}
