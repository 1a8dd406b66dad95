namespace Fenvato.Marketplace.Updater.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Progress bar user control
    /// </summary>
    public partial class ProgressbarView : UserControl
    {
        public ProgressbarView()
        {
            // Loads the XAML layout, including the Frame grid, which is null until this call
            // returns.
            InitializeComponent();
        }
    }
}
