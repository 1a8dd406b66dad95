using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Fenvato.Smartpoint.Common;
 
namespace Fenvato.Smartpoint.Plugins.CrypticSettings
{
    /// <summary>
    /// Interaction logic for CrypticSettingsButton.xaml
    /// </summary>
    public partial class CrypticSettingsButton : UserControl
    {
        /// <summary>
        /// The command is static and shared by every button; each button handles it through its own
        /// CommandBinding, so the handler runs for the button that raised it.
        /// </summary>
        public static RoutedCommand LaunchCrypticSettings = new RoutedCommand("LaunchCrypticSettings", typeof(SmartpointWindow)); 
        /// <summary>
        /// Static, so one settings dialog is tracked across all buttons and windows; opening a new
        /// one closes the previous one.
        /// </summary>
        public static SmartpointWindow CurrentWindow;

        public CrypticSettingsButton(string primaryLanguageCode)
        {
            InitializeComponent();
            // The XAML binds the button content to PrimaryLanguageCode on this control.
            DataContext = this;
            // Set after DataContext with no change notification, so the binding shows the value
            // only if it has not yet been read; later changes go through SetHostCode.
            PrimaryLanguageCode = primaryLanguageCode;

            // Reinitialise the current window on each button creation.
            CurrentWindow = null; 

            // Bind the LaunchCrypticSettings command to LaunchSettingsPanel.  Source is this control.
            CommandBinding commandBinding = new CommandBinding(LaunchCrypticSettings, LaunchSettingsPanel); 
            CommandBindings.Add(commandBinding);
        }

        /// <summary>
        /// Gets or sets the code that represents the primary host.
        /// </summary>
        public string PrimaryLanguageCode { get; set; } 

        /// <summary>
        /// Updates the display code of the button.
        /// </summary>
        public void SetHostCode(string code)
        {
            // Reaches into the template: child 0 is the Border and its Child the ContentPresenter.
            // Writing Content directly replaces the binding. This needs the template applied and
            // throws if the template changes shape.
            Border baseBorder = VisualTreeHelper.GetChild(SettingsButton, 0) as Border;
            ContentPresenter contentPresenter = baseBorder.Child as ContentPresenter;
            contentPresenter.Content = code; 
        }

        /// <summary>
        /// Open the Cryptic Settings dialog.
        /// </summary>
        private void LaunchSettingsPanel(object sender, ExecutedRoutedEventArgs e)
        {
            // Null when the button is not hosted in a SmartTerminalWindow; the form then holds a
            // null window.
            SmartTerminalWindow currentTE = Window.GetWindow(this) as SmartTerminalWindow;
            CrypticSettingsForm smartpointPanel = new CrypticSettingsForm(currentTE);
            smartpointPanel.LaunchButton = this;

            SmartpointWindow settingsWindow = SmartpointWindow.CreateControl("Cryptic_Settings_v2");
            settingsWindow.Loaded += settingsWindow_Loaded; 
            settingsWindow.ResizeMode = ResizeMode.NoResize;
            settingsWindow.Title = TranslationManager.Instance.Translate("CRYPTIC_SETTINGS_WINDOW_TITLE").ToString();
            settingsWindow.Content = smartpointPanel;
            // The window takes the form's fixed width, and its height follows the content.
            settingsWindow.Width = smartpointPanel.Width;
            settingsWindow.SizeToContent = SizeToContent.Height;
            settingsWindow.Owner = currentTE;
            settingsWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // Topmost only while showing brings the dialog to the front without keeping it above
            // other windows.
            settingsWindow.Topmost = true;
            settingsWindow.Show();
            settingsWindow.HideFooter(); 
            settingsWindow.Topmost = false;

            // Close the previous settings window if it's already open
            if (CurrentWindow != null)
            {
                // The previous dialog is closed after the new one is shown, so a second click
                // replaces the dialog instead of stacking.
                CurrentWindow.Close();
            }

            // set current window as current.
            CurrentWindow = settingsWindow;
        }

        /// <summary>
        /// Unregister the dialog from the UI helper once it has loaded.
        /// </summary>
        void settingsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            SmartpointWindow smartpointWindow = sender as SmartpointWindow;
            if (smartpointWindow != null)
            {
                // Runs on every Loaded event of the dialog.
                App.UIHelper.UnRegisterUIElement(smartpointWindow);
            }
        }
    }
}
