namespace Fenvato.Smartpoint
{
    /// <summary>
    /// The browser control's handlers of its WPF web browser's events.
    /// </summary>
    public partial class BrowserControl
    {
        /// <summary>
        /// Attaches the handlers of the web browser's navigation events.
        /// </summary>
        private void InitializeBrowserControl()
        {
            this.WebBrowserControl.Navigating += this.WebBrowserNavigating;
            this.WebBrowserControl.Navigated += this.WebBrowserNavigated;
            this.WebBrowserControl.LoadCompleted += this.WebBrowserLoadCompleted;
        }

        /// <summary>
        /// Detaches what <see cref="InitializeBrowserControl"/> attached.
        /// </summary>
        private void CleanUpEvents()
        {
            if (this.WebBrowserControl == null)
            {
                return;
            }

            this.WebBrowserControl.Navigating -= this.WebBrowserNavigating;
            this.WebBrowserControl.Navigated -= this.WebBrowserNavigated;
            this.WebBrowserControl.LoadCompleted -= this.WebBrowserLoadCompleted;
        }
    }
}
