namespace Fenvato.GallaDor.Business.Views
{
    /// <summary>
    /// The PNR Assist menu button of the left toolbar of the multi-window layout: its View holds
    /// the flow's menu (its data context is a <see cref="ViewModels.PnrAssistMenuToolbarButtonViewModel"/>).
    /// </summary>
    public partial class PnrAssistMenuToolbarButtonView : Fenvato.Smartpoint.Controls.SmartPnrCustomToolbarButton
    {
        public PnrAssistMenuToolbarButtonView()
        {
            this.InitializeComponent();
        }
    }
}
