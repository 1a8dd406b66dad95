using Fenvato.Smartpoint.Controls;

namespace Fenvato.Smartpoint.Plugins.ReportLauncher.Views
{
    /// <summary>
    /// The command toolbar button of the report launcher; its View is the popup that lists the
    /// registered report sources.
    /// </summary>
    public partial class ReportLauncherCommandToolbarButtonView : SmartCommandToolbarButton
    {
        public ReportLauncherCommandToolbarButtonView()
        {
            InitializeComponent();
        }
    }
}
