/*
 * Code-behind for the Smartpanel button; its constructor does nothing beyond loading the controls
 * declared in its XAML markup.
 */
using System.Windows.Controls;
using Fenvato.Smartpoint.Enterprise;
using Fenvato.Smartpoint.Plugins.Smartpanel.Properties;
using Fenvato.Smartpoint.Plugins.Smartpanel.ViewModels;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Views
{
    /// <summary>
    /// Interaction logic for SmartpanelButton.xaml
    /// </summary>
    public partial class SmartpanelButton
    {
        public SmartpanelButton()
        {
            InitializeComponent();

            
        }
    }
}
