namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Views {
    /// <summary>
    /// Interaction logic for SignOnView.xaml
    /// </summary>
    public partial class SignOnView : Fenvato.MvvmHelper.ValidationUserControl {
        /// <summary>
        /// Builds the view from its XAML, which attaches the binding group the accept commands
        /// receive.
        /// </summary>
        public SignOnView() {
            this.InitializeComponent();
        }
    }
}
