/*
 * Works out the browser window's width, height and expanded width for a window id. When the shared
 * style dictionary holds a style under that id, the sizes are taken as percentages of the owner
 * main window, and the expanded width is the owner's full width. Otherwise, or when no owner
 * window is found, the three sizes are parsed from the string settings. The embed check and
 * TryGetStyle share one dictionary, so a window styled for embedding is also sized for it.
 */
using System;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.HybridCommonModule.Common;
using Fenvato.Smartpoint.HybridCommonModule.Properties;
using Window = System.Windows.Window;
using WPFStyle = System.Windows.Style;

namespace Fenvato.Smartpoint.HybridCommonModule.Implementations.Common
{
    public struct HybridWindowSetting
    {
        /// <summary>
        /// Loaded once per type from the module's HybridStyles resource. Its keys are window ids,
        /// and they decide both the style lookup and which sizing path is used.
        /// </summary>
        private static readonly System.Windows.ResourceDictionary CustomWindowResourceDictionary =
            new System.Windows.ResourceDictionary()
            {
                Source = new Uri("/Fenvato.Smartpoint.HybridCommonModule;component/Styles/HybridStyles.xaml", UriKind.RelativeOrAbsolute)
            };

        private int windowWidth;
        private int windowHeight;
        private int expandedWindowWidth;

        public int BrowserWidth
        {
            get => this.windowWidth;
            set => this.windowWidth = value;
        }

        public int BrowserHeight
        {
            get => this.windowHeight;
            set => this.windowHeight = value;
        }

        public int BrowserWidthExpanded
        {
            get => this.expandedWindowWidth;
            set => this.expandedWindowWidth = value;
        }

        /// <summary>
        /// Returns null when the key is missing or the entry is not a Style.
        /// </summary>
        public static WPFStyle TryGetStyle(string key) => CustomWindowResourceDictionary[key] as WPFStyle;

        /// <summary>
        /// Checks if we have custom style for the window id.
        /// </summary>
        public static bool CanRunInEmbedMode(string key) => CustomWindowResourceDictionary.Contains(key);

        /// <summary>
        /// The id picks the path: an id with a custom style is sized from the owner window, and any
        /// other id is sized from settings.
        /// </summary>
        public static HybridWindowSetting DefaultSettings(string id)
        {
            return CanRunInEmbedMode(id) ? GetDefaultEmbedWindowSettings() : GetDefaultWindowSettings();
        }

        private const int DefaultWidth = 80;

        private const int DefaultHeight = 80;

        private static HybridWindowSetting GetDefaultEmbedWindowSettings()
        {
            // Without an owner window there is nothing to scale against, so the settings-based
            // sizes are used instead.
            Window mainWindow = UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentSmartTerminalWindow);
            if (mainWindow == null)
            {
                return GetDefaultWindowSettings();
            }

            // A zero or negative setting falls back to 80. For example, WindowHeightPercentage = 0
            // gives yPercentage = 80.
            int yPercentage = Settings.Default.WindowHeightPercentage > 0 ? Settings.Default.WindowHeightPercentage : DefaultHeight;
            int xPercentage = Settings.Default.WindowWidthPercentage > 0 ? Settings.Default.WindowWidthPercentage : DefaultWidth;

            var yAdjustedToScreenResolution = ScreenResolution.Percentage(mainWindow.Height, yPercentage);
            var xAdjustedToScreenResolution = ScreenResolution.Percentage(mainWindow.Width, xPercentage);
            var xAdjustedToScreenResolutionExpanded = mainWindow.Width;

            // The casts truncate any fractional result toward zero.
            return new HybridWindowSetting()
            {
                windowWidth = (int)xAdjustedToScreenResolution,
                windowHeight = (int)yAdjustedToScreenResolution,
                expandedWindowWidth = (int)xAdjustedToScreenResolutionExpanded
            };
        }

        /// <summary>
        /// Returns the default settings based on the app.config
        /// </summary>
        /// <returns> DefaultSettings hybrid window Setting object</returns>
        private static HybridWindowSetting GetDefaultWindowSettings()
        {
            // int.Parse throws FormatException if a configured size is empty or not numeric.
            int height = int.Parse(Settings.Default.BrowserHeight);
            int width = int.Parse(Settings.Default.BrowserWidth);
            int expandedWidth = int.Parse(Settings.Default.BrowserWidthExpanded);
            return new HybridWindowSetting()
            {
                windowWidth = width,
                windowHeight = height,
                expandedWindowWidth = expandedWidth
            };
        }
    }
}
