namespace Fenvato.GallaDor.Framework.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// The alert shown over the terminal by <see cref="TerminalPopupAlertService"/>.
    /// </summary>
    public partial class TerminalPopupAlertView : UserControl
    {
        public TerminalPopupAlertView()
        {
            this.InitializeComponent();
        }
    }
}
