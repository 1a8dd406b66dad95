namespace Fenvato.Smartpoint.Plugins.Smartpanel.Views
{
    /// <summary>
    /// The toolbar button that opens the smart panel (its command comes from its view model).
    /// </summary>
    public partial class SmartPanelPlusPnrToolbarButtonView : Fenvato.Smartpoint.Controls.SmartPnrCustomToolbarButton
    {
        public SmartPanelPlusPnrToolbarButtonView()
        {
            InitializeComponent();
        }
    }
}
