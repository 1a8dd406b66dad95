using System.Windows.Controls;

namespace Fenvato.Smartpoint.Plugins.ReportLauncher.Views
{
    /// <summary>
    /// Lists the report sources of a ReportLauncherPopupViewModel set as DataContext.
    /// </summary>
    public partial class ReportLauncherPopupView : UserControl
    {
        public ReportLauncherPopupView()
        {
            InitializeComponent();
        }
    }
}
