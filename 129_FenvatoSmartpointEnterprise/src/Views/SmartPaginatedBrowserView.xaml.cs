namespace Fenvato.Smartpoint.Enterprise.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Define actions for paginated RTE or Fare Quote.
    /// </summary>
    public partial class SmartPaginatedBrowserView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SmartPaginatedBrowserView" /> class.
        /// </summary>
        public SmartPaginatedBrowserView()
        {
            // Builds the Border named BrowserBorder from the XAML; the view holds no paging logic
            // of its own, which lives in the view model.
            this.InitializeComponent();
        }
    }
}
