using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.ReplayEntries
{
    using Constants = Fenvato.Smartpoint.Plugins.ReplayEntries.Common.Constants;
    #region Plugin initialization & attributes

    [SmartPointPlugin(
        Developer = "Sam Example",
        Company = "Example Company, Inc.",
        Description = "Replay Entries",
        Version = "1.0",
        Build = "1")]
    public class ReplayEntries : HostPlugin
    {
        /// <summary>
        /// Executes this instance.
        /// </summary>
        public override void Execute()
        {
            #region Initialize plugin in Smartpoint

            // Storing this key lets other plugins find out that this one is present.
            Tracing.LogInformation("*Replay Entries* Initialized.");
            App.HostContainer.StoreValueInGeneralStorage("IsReplayEntriesPluginPressent", true);
            // The history file is emptied on each start, so commands from an earlier session are
            // not kept.
            ResetCommandsFile();
      
            App.HostContainer.SmartpointReady += new EventHandler<HostContainerEventArgs>(HostContainer_SmartpointReady);

            #endregion
        }

        /// <summary>
        /// Handles the SmartpointReady event of the HostContainer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Fenvato.Smartpoint.Helpers.HostContainerEventArgs"/> instance containing the event data.</param>
        private void HostContainer_SmartpointReady(object sender, HostContainerEventArgs e)
        {
            // Windows opened later are handled by this event; those already open are handled in
            // the loop below.
            App.UIHelper.CreateSmartpointWindow += UIHelper_CreateSmartpointWindow;

            try{
                foreach (var window in App.SmartpointWindows)
                {
                    var terminalWindow = window as SmartTerminalWindow;
                    if (terminalWindow != null) { AddReplayOptionToSmartpointToolsMenu(terminalWindow); AddControl(terminalWindow); }

                    // The Alt+Y binding is added to every window, not only terminal windows.
                    var cbShowReplay = new CommandBinding(ReplayEntriesCommands.ShowReplayEntries, ShowListCommands, CanExecute);
                    window.CommandBindings.Add(cbShowReplay);
                }
            }catch (Fenvato.TravelData.DesktopUserNotSignedOnException){
                SignOnWindow dssAlert = new SignOnWindow();
                dssAlert.ShowDialog();
            }
        }

        /// <summary>
        /// Handles the CreateSmartpointWindow event of the UIHelper control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void UIHelper_CreateSmartpointWindow(object sender, EventArgs e)
        {
            try
            {
                SmartTerminalWindow terminalWindow = sender as SmartTerminalWindow;

                if (terminalWindow != null)
                {
                    AddReplayOptionToSmartpointToolsMenu(terminalWindow);

                    var commandShowReplay = new CommandBinding(ReplayEntriesCommands.ShowReplayEntries, ShowListCommands, CanExecute);
                    terminalWindow.CommandBindings.Add(commandShowReplay);

                    AddControl(terminalWindow);
                }
            }catch (Fenvato.TravelData.DesktopUserNotSignedOnException){
                SignOnWindow dssAlert = new SignOnWindow();
                dssAlert.ShowDialog();
            }
        }

        /// <summary>
        /// Allows the show list commands to execute.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.CanExecuteRoutedEventArgs"/> instance containing the event data.</param>
        public void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }


        private void ShowListCommands(object sender, ExecutedRoutedEventArgs e)
        {
            SmartTerminalWindow terminalWindow = sender as SmartTerminalWindow;

            // When the command comes from a window that is not a terminal, the window holding the
            // current terminal control is used.
            if (terminalWindow == null)
            { terminalWindow = (App.UIHelper.CurrentTEControl).GetParentWindow() as SmartTerminalWindow; }

            ShowListCommandsControl(terminalWindow);
        }

        /// <summary>
        /// Adds the replay button to the bottom panel.
        /// </summary>
        private void AddControl(SmartTerminalWindow terminalWindow)
        {
            var panel = terminalWindow.CustomBottomPanel;

            if (panel != null)
            {

                int index = 0;
                // When the queue plugin has said it is loaded and the panel already holds a
                // control, the replay button goes second so that control stays first.
                if (IsQueuePluginLoaded() && panel.Children.Count>0) {index=1;}

                panel.Children.Insert(index, new ReplayButton());

                terminalWindow.Refresh();
            }
        }

        /// <summary>
        /// Determines whether the queue plugin is loaded.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if the queue plugin is loaded; otherwise, <c>false</c>.
        /// </returns>
        private bool IsQueuePluginLoaded()
        {
            var globalKeys = App.HostContainer.GetAllKeysFromGeneralStorage();
            // The key is read only after checking it exists; its stored value is cast to bool.
            return ((globalKeys.Contains("IsQueueCount") && (bool)(App.HostContainer.GetObjectFromGeneralStorage("IsQueueCount"))));
        }

        /// <summary>
        /// Adds the replay option to smartpoint tools menu.
        /// </summary>
        private void AddReplayOptionToSmartpointToolsMenu(SmartTerminalWindow window)
        {            
            TEControl terminalControl = GetTerminalControlFromWindow(window);
            
            if (terminalControl != null)
            {
                var smartpointMenu = App.UIHelper.GetMenuInContentWindow(terminalControl);
                if (smartpointMenu != null)
                {
                    var toolsMenu = App.UIHelper.GetToolsMenu(terminalControl.SmartpointUserControl);
                    var listCommandsMenu = new MenuItem { Header = "Replay Entries" };
                    // The handler captures this window, so the menu item always opens the popup of
                    // the window it was added to.
                    listCommandsMenu.Click += (s, e) => { ShowListCommandsControl(window); };
                    listCommandsMenu.Style = (Style)window.FindResource("MenuItemStyle");
                    toolsMenu.Items.Add(listCommandsMenu);
                }
            }
        }

        /// <summary>
        /// Shows the list commands control.
        /// </summary>
        /// <param name="window">The window.</param>
        private void ShowListCommandsControl(SmartTerminalWindow window)
        {
            var replayButton = GetReplayButtonFromWindow(window);
            if (replayButton != null)
            {
                replayButton.cbReplayCommands.IsChecked = true;
                // Setting IsChecked does not raise Click, so the event is raised by hand to run
                // the button's open logic.
                replayButton.cbReplayCommands.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, replayButton.cbReplayCommands));
            }
        }

        #endregion
        /// <summary>
        /// Resets the commands file.
        /// </summary>
        private void ResetCommandsFile()
        {
            if (File.Exists(Constants.File))
            {
                File.Delete(Constants.File);
            }
            
            // Create returns an open stream; closing it at once releases the file for later reads
            // and writes.
            File.Create(Constants.File).Close();
        }

        /// <summary>
        /// Gets the replay button from window.
        /// </summary>
        /// <param name="window">The window.</param>
        /// <returns>ReplayButton.</returns>
        private ReplayButton GetReplayButtonFromWindow(SmartTerminalWindow window)
        {
            var replay = window.CustomBottomPanel.Descendants().Where(child => child is ReplayButton).FirstOrDefault();

            return replay as ReplayButton;
        }

        /// <summary>
        /// Gets the terminal control from window.
        /// </summary>
        /// <param name="window">The window.</param>
        /// <returns>TEControl.</returns>
        private TEControl GetTerminalControlFromWindow(SmartTerminalWindow window)
        {
            // First throws if the window holds no terminal control.
            var terminal = window.Descendants().Where(descendant => descendant is TEControl).First();

            return terminal as TEControl;
        }

    }
}
