/*
 * Supplies display information. The desktop version and the theme are read from freshly
 * constructed about and settings view models. The browser title is held in memory and falls back
 * to the saved BrowserTitle setting until a non-empty title is set.
 */
using Fenvato.Smartpoint.Controls.ViewModels;
using Fenvato.Smartpoint.HybridCommonModule.Interfaces;
using Fenvato.Smartpoint.HybridCommonModule.Properties;

namespace Fenvato.Smartpoint.HybridCommonModule.Wrappers
{
    public class InfoHelperWrapper : IInfoHelperWrapper
    {
        private string _browserTitle;

        /// <summary>
        /// Gets the smartpoint desktop version
        /// </summary>
        /// <returns>Smartpoint version</returns>
        public string GetSmartpointDesktopVersion()
        {
            var smartpointVersion = new SmartpointAboutInformation();
            return smartpointVersion?.SmartpointVersion;
        }

        /// <summary>
        /// Gets the smartpoint theme
        /// </summary>
        /// <returns>Theme name</returns>
        public string GetSmartpointTheme()
        {
            var appSettingsVm = new AppSettingsViewModel();
            return appSettingsVm?.TemplateSelected?.Description;
        }

        public void SetBrowserTitle(string title)
        {
            _browserTitle = title;
        }
        
        public string GetBrowserTitle()
        {
            // A null or empty title, including the case where SetBrowserTitle was never called,
            // yields Settings.Default.BrowserTitle.
            return string.IsNullOrEmpty(_browserTitle) ? Settings.Default.BrowserTitle : _browserTitle;
        }
    }
}
