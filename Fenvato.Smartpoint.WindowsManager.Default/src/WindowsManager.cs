using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Controls.Models;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.WindowsManager.Default
{
    /// <summary>
    /// The program's default windows manager: it creates the program's windows, keeps them by
    /// their identifier until they close, and puts them where the saved window locations (the
    /// window settings file) say.
    /// </summary>
    [Export(typeof(IWindowsManager))]
    public class WindowsManager : IWindowsManager
    {
        private readonly Dictionary<string, ISmartpointWindow> windows = new Dictionary<string, ISmartpointWindow>();

        /// <summary>The saved window locations (SmartpointWindow elements by SmartWindowID).</summary>
        private Dictionary<string, XmlElement> savedLocations = new Dictionary<string, XmlElement>();

        public IEnumerable<ISmartTerminalWindow> SmartTerminalWindows
        {
            get { return this.SmartpointWindows.OfType<ISmartTerminalWindow>().ToList(); }
        }

        /// <summary>The open windows: those made here and the ones the program opened itself at start.</summary>
        public IEnumerable<ISmartpointWindow> SmartpointWindows
        {
            get { return this.windows.Values.Concat(App.SmartpointWindows.Cast<ISmartpointWindow>()).Distinct().ToList(); }
        }

        public ISmartpointWindow CreateNewSmartpointWindow(string windowId)
        {
            return this.GetWindow(windowId) ?? this.Register(windowId, SmartpointWindow.CreateControl(windowId));
        }

        public ISmartDialogWindow CreateNewSmartDialogWindow(string windowId)
        {
            return this.GetWindow(windowId) as ISmartDialogWindow ?? this.Register(windowId, new SmartDialogWindow(windowId));
        }

        public ISmartBrowserWindow CreateNewSmartBrowserWindow(string windowId)
        {
            return this.GetWindow(windowId) as ISmartBrowserWindow ?? this.Register(windowId, new SmartBrowserWindow(windowId));
        }

        /// <summary>A browser window for a picture (same window, the caller puts the viewer in).</summary>
        public ISmartBrowserWindow CreateNewSmartBrowserImageViewerWindow(string windowId)
        {
            return this.CreateNewSmartBrowserWindow(windowId);
        }

        /// <summary>
        /// A terminal window for <paramref name="windowModel"/>: its terminal control (with the
        /// model's title and font) connects with a connection of <paramref name="connectionType"/>.
        /// </summary>
        public ISmartTerminalWindow CreateNewSmartTerminalWindow(WindowModel windowModel, bool showWindow, ConnectionType connectionType)
        {
            string windowId = string.IsNullOrEmpty(windowModel.WindowID) ? "Window" + Guid.NewGuid().ToString("N") : windowModel.WindowID;
            var window = new SmartTerminalWindow(windowId);
            var terminalControl = new Controls.SmartpointUserControl(window);
            terminalControl.TEConfiguration.ConnectionType = connectionType;
            // The window's parts (its bottom panel) and the control's (its menu, its terminals) are
            // made now, as at start, for the plug-ins told of the new window before it is shown.
            window.ApplyTemplate();
            terminalControl.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

            // Its terminals are connected as the start connects its windows' (App's
            // ContentRendered): a new connection of the type, each terminal registered with it,
            // and the window's primary cryptic language that of its host when none is set.
            Connection connection = CoreHelper.Instance.TerminalCommunication.CreateConnection(connectionType);
            foreach (TEControl terminal in terminalControl.TEControls)
            {
                CoreHelper.Instance.TerminalCommunication.RegisterConnection(terminal, connection);
                terminal.Connection = connection;
            }

            if (string.IsNullOrEmpty(window.TEConfiguration.PrimaryCrypticLanguage))
            {
                window.TEConfiguration.PrimaryCrypticLanguage = TravelData.Helpers.Extensions.ToCode(connection.ConnectionType.Gds);
            }

            this.EditTerminalWindow(window, windowModel);
            this.Register(windowId, window);
            this.RestoreWindowLocations(window);
            if (showWindow)
            {
                window.Show();
            }

            return window;
        }

        /// <summary>Gives <paramref name="window"/> the title and font of <paramref name="windowModel"/>.</summary>
        public void EditTerminalWindow(ISmartTerminalWindow window, WindowModel windowModel)
        {
            var terminalWindow = window as Window;
            if (terminalWindow == null || windowModel == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(windowModel.WindowName))
            {
                terminalWindow.Title = windowModel.WindowName;
            }

            if (windowModel.FontType != null)
            {
                terminalWindow.FontFamily = windowModel.FontType;
            }

            if (windowModel.FontSize > 0)
            {
                terminalWindow.FontSize = windowModel.FontSize;
            }

            terminalWindow.FontWeight = windowModel.FontWeight;
        }

        public ISmartPopupWindow CreateNewSmartPopupWindow(string windowId)
        {
            return this.Register(windowId, new SmartPopupWindow(windowId));
        }

        public ISmartAdsPopup CreateNewSmartAdsPopup()
        {
            return new SmartAdsPopup();
        }

        /// <summary>The sign off window of <paramref name="connection"/>, owned by <paramref name="parentWindow"/>.</summary>
        public ISignOffWindow CreateNewSignOffWindow(Connection connection, ISmartpointWindow parentWindow)
        {
            string windowId = "SignOff" + Guid.NewGuid().ToString("N");
            var window = new SignOffWindow(windowId)
            {
                Title = "Sign off",
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Owner = parentWindow as Window
            };
            window.Content = new SignOffControl(connection, window);
            return this.Register(windowId, window);
        }

        /// <summary>The sign on window of <paramref name="connection"/>, for <paramref name="terminal"/>.</summary>
        public ISmartpointWindow CreateNewSignOnWindow(Connection connection, ISmartpointWindow parentWindow, TEControl terminal)
        {
            string windowId = "SignOn" + Guid.NewGuid().ToString("N");
            var window = new SmartDialogWindow(windowId)
            {
                Title = "Sign on",
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Owner = parentWindow as Window
            };
            window.Content = new SignOnControl(connection, terminal);
            return this.Register(windowId, window);
        }

        public ISmartpointWindow GetWindow(string windowId)
        {
            ISmartpointWindow window;
            if (windowId != null && this.windows.TryGetValue(windowId, out window))
            {
                return window;
            }

            return App.SmartpointWindows.FirstOrDefault(w => w.SmartWindowID == windowId);
        }

        public void DeleteSmartpointWindow(string windowId)
        {
            if (windowId != null)
            {
                this.windows.Remove(windowId);
            }
        }

        /// <summary>Puts <paramref name="window"/> where the window settings file, as saved now, says (nothing when none is saved).</summary>
        public void RestoreWindowLocations(ISmartpointWindow window)
        {
            this.LoadWindowLocationsSettings(false);
            XmlElement saved;
            if (window == null || window.SmartWindowID == null || !this.savedLocations.TryGetValue(window.SmartWindowID, out saved))
            {
                return;
            }

            double value;
            if (TryRead(saved, "LocationX", out value))
            {
                window.Left = value;
            }

            if (TryRead(saved, "LocationY", out value))
            {
                window.Top = value;
            }

            if (TryRead(saved, "Width", out value) && value > 0)
            {
                window.Width = value;
            }

            if (TryRead(saved, "Height", out value) && value > 0)
            {
                window.Height = value;
            }
        }

        /// <summary>
        /// Reads the saved window locations from the window settings file; with
        /// <paramref name="restoreFactoryDefaults"/>, the file is deleted and none are kept. False
        /// when the file could not be read.
        /// </summary>
        public bool LoadWindowLocationsSettings(bool restoreFactoryDefaults)
        {
            var locations = new Dictionary<string, XmlElement>();
            FileInfo file = UIHelper.Instance.WindowSettingsFile;
            try
            {
                if (restoreFactoryDefaults)
                {
                    if (file.Exists)
                    {
                        file.Delete();
                    }
                }
                else if (file.Exists)
                {
                    var document = new XmlDocument { XmlResolver = null };
                    document.Load(file.FullName);
                    foreach (XmlElement element in document.SelectNodes("//SmartpointWindow").OfType<XmlElement>())
                    {
                        locations[element.GetAttribute("SmartWindowID")] = element;
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is XmlException || ex is UnauthorizedAccessException)
            {
                Tracing.LogError(ex, "The window locations could not be read from " + file.FullName);
                return false;
            }

            this.savedLocations = locations;
            return true;
        }

        public bool AreWindowPositionsSaved(ISmartpointWindow window)
        {
            return window != null && window.SmartWindowID != null && this.savedLocations.ContainsKey(window.SmartWindowID);
        }

        public IEnumerable<IWindowsSetting> WindowsSettings
        {
            get { return this.savedLocations.Select(saved => (IWindowsSetting)new WindowsSetting(saved.Key, saved.Value)).ToList(); }
        }

        private static bool TryRead(XmlElement element, string attribute, out double value)
        {
            return double.TryParse(element.GetAttribute(attribute), NumberStyles.Float, CultureInfo.InvariantCulture, out value) && !double.IsNaN(value);
        }

        private T Register<T>(string windowId, T window) where T : ISmartpointWindow
        {
            this.windows[windowId] = window;
            window.Closed += (sender, e) =>
            {
                ISmartpointWindow registered;
                if (this.windows.TryGetValue(windowId, out registered) && ReferenceEquals(registered, window))
                {
                    this.windows.Remove(windowId);
                }
            };
            return window;
        }
    }

    /// <summary>The saved location of one window (a SmartpointWindow element of the window settings file).</summary>
    internal sealed class WindowsSetting : IWindowsSetting
    {
        internal WindowsSetting(string id, XmlElement saved)
        {
            this.Id = id;
            this.Left = Read(saved, "LocationX");
            this.Top = Read(saved, "LocationY");
            this.Width = Read(saved, "Width");
            this.Height = Read(saved, "Height");
        }

        public string Id { get; }

        public double Left { get; }

        public double Top { get; }

        public double Width { get; }

        public double Height { get; }

        private static double Read(XmlElement saved, string attribute)
        {
            double value;
            return double.TryParse(saved.GetAttribute(attribute), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : double.NaN;
        }
    }
}
