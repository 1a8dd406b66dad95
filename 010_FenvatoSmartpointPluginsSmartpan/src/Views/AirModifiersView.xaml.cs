/*
 * This is the code-behind for the air modifiers XAML view; it only builds the view.
 */
using System.Windows;
using Telerik.Windows.Controls;
using Fenvato.Smartpoint.Plugins.Smartpanel.AirSearch.ViewModel;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.AirSearch.Views
{
    /// <summary>
    /// Interaction logic for AirModifiersView.xaml
    /// </summary>
    public partial class AirModifiersView
    {
        public AirModifiersView()
        {
            // Builds the controls declared in the XAML.
            InitializeComponent();
        }
    }
}
