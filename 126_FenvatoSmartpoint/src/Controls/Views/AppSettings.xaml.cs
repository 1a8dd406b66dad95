using System.Windows.Controls;

namespace Fenvato.Smartpoint.Controls.Views
{
    /// <summary>
    /// The application settings form (AppSettingsViewModel); Save takes the form's values.
    /// </summary>
    public partial class AppSettings : UserControl
    {
        public AppSettings()
        {
            InitializeComponent();
        }
    }
}
