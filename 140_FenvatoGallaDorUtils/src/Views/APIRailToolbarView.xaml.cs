namespace Fenvato.GallaDor.Utils.Views
{
    /// <summary>
    /// The rail button of the terminal window's toolbar; its view model
    /// (<see cref="ViewModels.APIRailToolbarViewModel"/>) holds the menu of the registered rail
    /// entries, which the rail toolbar launcher plug-in puts in the button's View.
    /// </summary>
    public partial class APIRailToolbarView : Fenvato.Smartpoint.Controls.SmartPnrCustomToolbarButton
    {
        public APIRailToolbarView()
        {
            this.InitializeComponent();
        }
    }
}
