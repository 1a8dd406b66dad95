/*
 * Only loads the settings panel layout; Plugin.OnCreateSmartpointWindow creates one per window and
 * sets its DataContext, and GetCurrentConnectionSettingsViewModel reads it back.
 */
using System.Windows;
using System.Windows.Controls;
using Fenvato.MvvmHelper;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.ViewModels;

namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Views
{
    /// <summary>
    /// Interaction logic for MultiGdsConnectionSettingsView.xaml
    /// </summary>
    public partial class MultiGdsConnectionSettingsView : ValidationUserControl
    {

        #region Constructors

        public MultiGdsConnectionSettingsView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
