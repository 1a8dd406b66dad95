using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.SPInterceptor.Exceptions;

namespace Fenvato.SPInterceptor.Apps
{
    /// <summary>
    /// An app the agent starts by an entry matching one of its <see cref="Command"/> patterns, from
    /// the terminal windows' Tools menu, or with Ctrl and its shortcut key.
    /// </summary>
    public interface ISmartApp
    {
        string Id { get; }

        /// <summary>Patterns (regular expressions, case ignored) of the entries that start the app.</summary>
        string[] Command { get; }

        LocalizeText ToolMenuName { get; }

        void RunApp();

        /// <summary>Adds the app to the Tools menu of <paramref name="window"/> when it is meant to be there.</summary>
        void AddAppToToolsMenu(ISmartTerminalWindow window);

        /// <summary>Binds Ctrl and the app's shortcut key in <paramref name="window"/> to the app.</summary>
        void AddAppShortCutCommand(ISmartTerminalWindow window);
    }

    /// <summary>What the apps share: the menu entry, the shortcut and the path they start.</summary>
    public abstract class SmartApp : ISmartApp
    {
        protected SmartApp(string id, string path, bool addToToolMenu, string ctrlKeyShortCut)
        {
            this.Id = id;
            this.Path = path;
            this.AddToToolMenu = addToToolMenu;
            this.CtrlKeyShortCut = ctrlKeyShortCut;
            this.Command = new string[0];
        }

        public string Id { get; private set; }

        /// <summary>The program or address started, unless <see cref="PathBuilder"/> builds it.</summary>
        public string Path { get; private set; }

        public bool AddToToolMenu { get; private set; }

        /// <summary>The key pressed with Ctrl to start the app; none when empty.</summary>
        public string CtrlKeyShortCut { get; private set; }

        public string[] Command { get; set; }

        public LocalizeText ToolMenuName { get; set; }

        /// <summary>Builds the path when set (for example from the current booking file).</summary>
        public Func<string> PathBuilder { get; set; }

        public void RunApp()
        {
            try
            {
                this.Start(this.PathBuilder != null ? this.PathBuilder() : this.Path);
            }
            catch (Exception ex)
            {
                throw new SPInterceptorAppExcecutionException("The app " + this.Id + " could not be started: " + ex.Message, ex);
            }
        }

        public void AddAppToToolsMenu(ISmartTerminalWindow window)
        {
            if (!this.AddToToolMenu || window == null || window.SmartpointUserControl == null)
            {
                return;
            }

            string name = this.ToolMenuName == null ? this.Id : this.ToolMenuName.Text;
            if (UIHelper.Instance.MenuExistsInToolsMenu(window.SmartpointUserControl, name))
            {
                return;
            }

            var item = new SmartMenuItem { Header = name, Name = name.Where(char.IsLetterOrDigit).Any() ? new string(name.Where(char.IsLetterOrDigit).ToArray()) : "App" };
            item.Click += (sender, e) => this.RunAndShowFailure();
            UIHelper.Instance.SetMenuItemInToolsMenu(item, window.SmartpointUserControl);
        }

        public void AddAppShortCutCommand(ISmartTerminalWindow window)
        {
            var element = window as UIElement;
            if (string.IsNullOrWhiteSpace(this.CtrlKeyShortCut) || element == null)
            {
                return;
            }

            var key = (Key)new KeyConverter().ConvertFromInvariantString(this.CtrlKeyShortCut.Trim());
            var command = new RoutedCommand(this.Id ?? "SmartApp", typeof(SmartApp));
            window.CommandBindings.Add(new CommandBinding(command, (sender, e) => this.RunAndShowFailure()));
            element.InputBindings.Add(new KeyBinding(command, key, ModifierKeys.Control));
        }

        /// <summary>Starts the app at <paramref name="path"/>.</summary>
        protected abstract void Start(string path);

        private void RunAndShowFailure()
        {
            try
            {
                this.RunApp();
            }
            catch (SPInterceptorAppExcecutionException ex)
            {
                Util.ExceptionHelper.Show(ex);
            }
        }
    }

    /// <summary>A program started on this computer.</summary>
    public class ExeApp : SmartApp
    {
        public ExeApp(string id, string path, bool addToToolMenu, string ctrlKeyShortCut)
            : base(id, path, addToToolMenu, ctrlKeyShortCut)
        {
        }

        protected override void Start(string path)
        {
            Process.Start(path);
        }
    }

    /// <summary>
    /// An address opened in the program's browser window (or in the computer's browser with
    /// <see cref="UseExternalBrowser"/>); with <see cref="RefreshPnrViewer"/>, the booking file is
    /// read again when the window closes.
    /// </summary>
    public class BrowserApp : SmartApp
    {
        public BrowserApp(string id, string path, bool addToToolMenu, string ctrlKeyShortCut)
            : base(id, path, addToToolMenu, ctrlKeyShortCut)
        {
        }

        public bool UseExternalBrowser { get; set; }

        public bool RefreshPnrViewer { get; set; }

        protected override void Start(string path)
        {
            if (this.UseExternalBrowser)
            {
                Process.Start(path);
            }
            else
            {
                Util.Helper.OpenSmartBrowser(this.Id, this.ToolMenuName == null ? this.Id : this.ToolMenuName.Text, path, this.RefreshPnrViewer);
            }
        }
    }
}
