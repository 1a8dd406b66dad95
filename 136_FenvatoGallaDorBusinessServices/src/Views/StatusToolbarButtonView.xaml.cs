namespace Fenvato.GallaDor.Business.Views
{
    /// <summary>
    /// The PNR Assist status button of a terminal window's toolbar (its data context is a
    /// <see cref="ViewModels.StatusToolbarButtonViewModel"/>).
    /// </summary>
    public partial class StatusToolbarButtonView : Fenvato.Smartpoint.Controls.SmartPnrCustomToolbarButton
    {
        public StatusToolbarButtonView()
        {
            this.InitializeComponent();
        }
    }
}
