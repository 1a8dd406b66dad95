/*
 * Builds the settings view from its XAML; the constructor body only calls InitializeComponent.
 */
using Fenvato.Smartpoint.Plugins.SmartCopy.ViewModels;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.Views
{
    /// <summary>
    /// Interaction logic for SettingsView.xaml
    /// </summary>
    public partial class SettingsView
    {
        public SettingsView(SettingsViewModel settingsViewModel)
        {
            InitializeComponent();
        }
    }
}
