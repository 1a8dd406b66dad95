using System.Windows.Controls;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Views
{
    /// <summary>
    /// The save-template dialog's content (its view model is a SaveSettingsViewModel).
    /// </summary>
    public partial class SaveSettings : UserControl
    {
        public SaveSettings()
        {
            InitializeComponent();
        }
    }
}
