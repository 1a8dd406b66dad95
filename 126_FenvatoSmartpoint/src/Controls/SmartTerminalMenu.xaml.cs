using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.Generic;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.InstallationData;
using System;
using Fenvato.Smartpoint.Properties;

namespace Fenvato.Smartpoint.Controls
{
    /// <summary>
    /// Interaction logic for SmartTerminalMenu.xaml
    /// </summary>
    public partial class SmartTerminalMenu : global::System.Windows.Controls.Menu
    {
        public SmartTerminalMenu()
        {
            InitializeComponent();
            AddStaticMenuItems();

            // Grid view, native mode and the TCP/IP connection window are collapsed, not removed,
            // when their settings are off, so the items keep their place in the menu and the
            // settings are read once, when the menu is built.
            if (!Properties.Settings.Default.EnableGridView)
            {
                GridViewMenuItem.Visibility = Visibility.Collapsed;
            }

            if (!Properties.Settings.Default.EnableNativeMode)
            {
                NativeModeMenuItem.Visibility = Visibility.Collapsed;
            }

            if (!Properties.Settings.Default.UseManagedCommunications)
            {
                TCPIPConnectionWindowMenu.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Clears all the menu items on the parent's Panel item.
        /// </summary>
        public void Clear()
        {
            // The panel is looked up by name at call time; when no element of that name is found,
            // an exception is thrown instead of the call silently doing nothing.
            Panel mainPanel = this.FindName("MainMenuPanel") as Panel;
            if (mainPanel == null)
            {
                throw new UIHelperException("The menu for the terminal was not found.");
            }

            // remove all remaining menu items
            mainPanel.Children.Clear();
        }

        /// <summary>
        /// Executes the AboutMenuClickExecute method in the Terminal Tab control that contains the 
        /// command executed. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AboutMenuClick(object sender, RoutedEventArgs e)
        {
            // Each application-level action is forwarded to the tab control of the current
            // terminal; the menu itself holds no state for these actions.
            TETabControl teTabControl = UIHelper.Instance.GetTeTabControl(UIHelper.Instance.CurrentTEControl);
            teTabControl.AboutMenuClickExecute();
        }

        /// <summary>
        /// Executes the AppSettingsMenuClickExecute method in the Terminal Tab control that contains the 
        /// command executed. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AppSettingsMenuClick(object sender, RoutedEventArgs e)
        {
            TETabControl teTabControl = UIHelper.Instance.GetTeTabControl(UIHelper.Instance.CurrentTEControl);
            teTabControl.AppSettingsMenuClickExecute();
        }

        /// <summary>
        /// Executes the AskFenvatoClickExecute method in the Terminal Tab control that contains the 
        /// command executed. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AskFenvatoClick(object sender, RoutedEventArgs e)
        {
            TETabControl teTabControl = UIHelper.Instance.GetTeTabControl(UIHelper.Instance.CurrentTEControl);
            teTabControl.AskFenvatoClickExecute();
        }


        /// <summary>
        /// Event handler method to check if CopyAsText command can execute or not.
        /// </summary>
        /// <param name="sender">Object where command event was initiated.</param>
        /// <param name="e">CanExecuteRoutedEventArgs object.</param>
        private void CanCopyAsText(object sender, CanExecuteRoutedEventArgs e)
        {
            // Copy as text is always enabled; the handler copies from whatever terminal control is
            // current when it runs.
            e.CanExecute = true;
        }

        /// <summary>
        /// Event handler method to check if GotoCurrentTE command can execute or not.
        /// </summary>
        /// <param name="sender">Object where command event was initiated.</param>
        /// <param name="e">CanExecuteRoutedEventArgs object.</param>
        private void CanGoToCurrentTE(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always enabled, so the command can be used at any time to return focus to the
            // current terminal.
            e.CanExecute = true;
        }

        /// <summary>
        /// Event handler method to CopyAsText command that copies the 
        /// content of the current selected TE to the clipboard.
        /// </summary>
        /// <param name="sender">Object where command event was initiated.</param>
        /// <param name="e">ExecutedRoutedEventArgs object.</param>
        private void CopyAsTextExecute(object sender, ExecutedRoutedEventArgs e)
        {
            UIHelper.Instance.CopyTEContentToClipboard(UIHelper.Instance.CurrentTEControl);
        }

        /// <summary>
        /// Event handler method to GoToCurrentTE command.
        /// </summary>
        /// <param name="sender">Object where command event was initiated.</param>
        /// <param name="e">ExecutedRoutedEventArgs object.</param>
        private void GoToCurrentTEExecute(object sender, ExecutedRoutedEventArgs e)
        {
            UIHelper.Instance.SetFocusToCurrentTEControl();
        }

        /// <summary>
        /// Adds all the static menu items that are visible in SmartPoint.
        /// </summary>
        private void AddStaticMenuItems()
        {
            // A new item is created on each call because a menu item can belong to only one
            // parent; the previous instance is discarded when the Windows menu is cleared on
            // hover.
            SmartMenuItem smiShowAll = new SmartMenuItem()
            {
                Header = Properties.Resources.SHOWALLWINDOWSMENU,
                Command = SmartpointCommands.ShowAllWindows,
                Keyword = "Menu_SPWIndows_ShowAll"
            };
            // Called from the constructor right after InitializeComponent, so the named Windows
            // menu should already exist; the check only guards against it being absent.
            if (this.WindowsMenu != null)
                this.WindowsMenu.Items.Add(smiShowAll);
        }

        private void PnrMenuSubmenuOpened(object sender, RoutedEventArgs e)
        {
            // Booking file state is refreshed each time the submenu opens, so the entries reflect
            // air segments and passengers as they are at that moment.
            ViewPointHelper.RefreshBookingFileHasAirSerments();
            ViewPointHelper.RefreshBookingFileHasPassengers();
        }

        /// <summary>
        /// Executes the QuitApplicationCommandExecute method in the Terminal Tab control that contains the 
        /// command executed. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QuitApplicationMenuClick(object sender, RoutedEventArgs e)
        {
            TETabControl teTabControl = UIHelper.Instance.GetTeTabControl(UIHelper.Instance.CurrentTEControl);
            teTabControl.QuitApplicationMenuClickExecute();
        }

        /// <summary>
        /// Executes the ResetAllSettingsClickExecute method in the Terminal Tab control that contains the 
        /// command executed. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ResetAllSettingsMenuClick(object sender, RoutedEventArgs e)
        {
            TETabControl teTabControl = UIHelper.Instance.GetTeTabControl(UIHelper.Instance.CurrentTEControl);
            teTabControl.ResetAllSettingsMenuClickExecute();
        }

        /// <summary>
        /// Executes the ResetWindowPositionsCommandExecute method in the Terminal Tab control that contains the 
        /// command executed. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ResetWindowPositionsMenuClick(object sender, RoutedEventArgs e)
        {
            TETabControl teTabControl = UIHelper.Instance.GetTeTabControl(UIHelper.Instance.CurrentTEControl);
            teTabControl.ResetWindowPositionsMenuClickExecute();
        }

        /// <summary>
        /// Executes the UserGuideMenuClickExecute method in the Terminal Tab control that contains the 
        /// command executed. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserGuideMenuClick(object sender, RoutedEventArgs e)
        {
            TETabControl teTabControl = UIHelper.Instance.GetTeTabControl(UIHelper.Instance.CurrentTEControl);
            teTabControl.UserGuideMenuClickExecute();
        }

        /// <summary>
        /// Executes the WhatsNewinSmartpointMenuClickExecute method in the Terminal Tab control that contains the 
        /// command executed. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WhatsNewinSmartpointMenuClick(object sender, RoutedEventArgs e)
        {
            TETabControl teTabControl = UIHelper.Instance.GetTeTabControl(UIHelper.Instance.CurrentTEControl);
            // The false argument is passed through to the tab control; its meaning is defined
            // there.
            teTabControl.WhatsNewinSmartpointMenuClickExecute(false);
        }

        /// <summary>
        /// Executes the TrainingVideosMenuClickExecute method in the Terminal Tab control that contains the 
        /// command executed. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TrainingVideosMenuClick(object sender, RoutedEventArgs e)
        {
            TETabControl teTabControl = UIHelper.Instance.GetTeTabControl(UIHelper.Instance.CurrentTEControl);
            teTabControl.TrainingVideosMenuClickExecute();

        }

        /// <summary>
        /// Executes the LorriTixUserGuideMenuClickExecute (E-Nett user guide) method in the Terminal Tab control that contains the 
        /// command executed. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ENettUserGuideMenuClick(object sender, RoutedEventArgs e)
        {
            TETabControl teTabControl = UIHelper.Instance.GetTeTabControl(UIHelper.Instance.CurrentTEControl);
            teTabControl.LorriTixUserGuideMenuClickExecute();
        }

        private void TCPIPConnectionWindowMenuClick(object sender, RoutedEventArgs e)
        {
            // The TCP/IP connections window is opened through the core helper, not through the
            // current terminal's tab control as the other entries are.
            CoreHelper.Instance.OpenTCPIPConnectionsWindow(true);
        }

        private void WindowsMenu_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            SmartMenuItem smi = sender as SmartMenuItem;

            if (smi != null)
            {
                // The open-window list is rebuilt on every mouse enter, so entries for windows
                // closed since the last hover never linger; clearing also drops the "Show all"
                // entry, which is why it is added back at the end.
                smi.Items.Clear();

                // Only visible Smartpoint windows are listed; popup windows are left out even when
                // visible, so they cannot be brought to the front from this menu.
                IEnumerable<ISmartpointWindow> winsToShow =
                System.Windows.Application.Current.Windows.OfType<ISmartpointWindow>().Where(
                    w => w.IsVisible == true && !(w is ISmartPopupWindow));

                foreach (ISmartpointWindow w in winsToShow)
                {
                    // The window itself is kept in Tag so the click handler can reach it later
                    // without searching the open windows again; the keyword carries the window's
                    // ID so each entry gets its own keyword.
                    SmartMenuItem item = new SmartMenuItem()
                    {
                        Header = w.Title,
                        Tag = w,
                        Keyword = "Menu_SPWindows_" + w.SmartWindowID
                    };
                    // The handler reads the window back from the clicked item rather than
                    // capturing the loop variable, so each entry activates its own window.
                    item.Click += (source, arg) =>
                    {
                        SmartMenuItem smiOriginator = source as SmartMenuItem;
                        if (smiOriginator != null)
                        {
                            // Activate is only reached when Tag holds a Window; an
                            // ISmartpointWindow that is not a Window leaves the click with no
                            // effect.
                            Window winOriginator = smiOriginator.Tag as Window;
                            if (winOriginator != null)
                            {
                                winOriginator.Activate();
                            }
                        }
                    };
                    smi.Items.Add(item);
                }

                // Re-adding after the loop keeps "Show all" as the last entry of the Windows menu,
                // below the window list.
                AddStaticMenuItems();
            }
        }
    }
}
