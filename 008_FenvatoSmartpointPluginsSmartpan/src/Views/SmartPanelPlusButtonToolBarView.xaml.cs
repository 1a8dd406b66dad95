namespace Fenvato.Smartpoint.Plugins.Smartpanel.Views
{
    /// <summary>
    /// The toolbar button that opens the smart panel (its command comes from its view model).
    /// </summary>
    public partial class SmartPanelPlusButtonToolBarView : Fenvato.Smartpoint.Controls.SmartCustomToolbarButton
    {
        public SmartPanelPlusButtonToolBarView()
        {
            InitializeComponent();
        }
    }
}
