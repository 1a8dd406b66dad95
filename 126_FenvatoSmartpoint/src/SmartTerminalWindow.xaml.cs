/*
 * Builds terminal windows through a static factory: it creates the window, gives it an icon and
 * taskbar entry under the GWS desktop, applies transparency, assigns the ID and attaches a
 * TerminalConfiguration pointing back at the window. Plugin notification waits for the Loaded
 * event, so subscribers get the window only after it has loaded.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Interop;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Common;

namespace Fenvato.Smartpoint
{
    public class SmartTerminalWindow : SmartpointWindow, ISmartTerminalWindow
    {
        /// <summary>
        /// This class has a type-specific configuration object
        /// </summary>
        public TerminalConfiguration TEConfiguration;

        /// <summary>
        /// Factory to create a new Terminal Window
        /// </summary>
        /// <param name="ID">the ID of the terminal window</param>
        public static new SmartTerminalWindow CreateControl(string ID)
        {
            SmartTerminalWindow terminalWindow = new SmartTerminalWindow();

            // Only the GWS desktop gets the icon and taskbar entry; other desktop types keep the
            // window defaults.
            if (App.HostContainer.GetCurrentDesktopEnvironment.Equals(Fenvato.Smartpoint.Helpers.HostContainerClass.DesktopType.GWS))
            {
                var uriSource = new Uri(@"pack://application:,,,/images/smartpoint.bmp", UriKind.RelativeOrAbsolute);
                terminalWindow.Icon = BitmapFrame.Create(uriSource);
                terminalWindow.ShowInTaskbar = true;
            }

            App.UIHelper.SetAllowTransparency(terminalWindow);
            terminalWindow.SmartWindowID = ID;
            terminalWindow.Name = "";
                
            // The configuration keeps a back-reference to its owning window.
            terminalWindow.TEConfiguration = new TerminalConfiguration()
            {
                Window = terminalWindow
            };

            // Unlike the base factory, which notifies plugins at once, this waits for Loaded, so
            // plugins are not told about a window that never loads.
            terminalWindow.Loaded += (c, d) =>
            {
                // now inform plugins that a window has been created
                if (App.UIHelper.AnyCreateSmartpointWindowSubscriber)
                {
                    App.UIHelper.TriggerCreateSmartpointWindowEvent(terminalWindow);
                }
            };

            return terminalWindow;

        }
    }
}
