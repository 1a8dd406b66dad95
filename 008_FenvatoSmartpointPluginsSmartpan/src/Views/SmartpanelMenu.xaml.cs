/*
 * Code-behind for the Smartpanel menu; constructing it only loads the controls declared in its
 * XAML markup.
 */
using System.Windows.Controls;
using Fenvato.Smartpoint.Plugins.Smartpanel.ViewModels;
using Fenvato.GallaDor.Models.Interfaces;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Views
{
    /// <summary>
    /// Interaction logic for SmartpanelMenu.xaml
    /// </summary>
    public partial class SmartpanelMenu
    {
        public SmartpanelMenu()
        {
            InitializeComponent();
         
        }
    }
}
