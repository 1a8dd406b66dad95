/*
 * Event handlers for a custom window template, where the title-bar icon and caption buttons act on
 * the Window the template is applied to. Each handler passes its sender to ForWindowFromTemplate.
 * That method finds the owning window through TemplatedParent and does nothing when the parent is
 * not a Window.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

namespace Fenvato.Controls.Resources.Styles
{
    public partial class CustomWindowStyle : ResourceDictionary
    {
        //dummy reference
        readonly Microsoft.Windows.Shell.WindowChrome dummyChrome = new Microsoft.Windows.Shell.WindowChrome();

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        private const int WmSyscommand = 0x0112;
        private const int ScKeymenu = 0xF100;

        /// <summary>
        /// The cast assumes the sender is a FrameworkElement; any other sender type throws
        /// InvalidCastException.
        /// </summary>
        private void ForWindowFromTemplate(object templateFrameworkElement, Action<Window> action)
        {
            if (((FrameworkElement)templateFrameworkElement).TemplatedParent is Window window)
            {
                action(window);
            }
        }

        private void IconMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A double-click on the icon closes the window; a single click sends a system-command
            // key-menu message to the window handle.
            if (e.ClickCount > 1)
            {
                ForWindowFromTemplate(sender, w => w.Close());
            }
            else
            {
                ForWindowFromTemplate(sender, w =>
                {
                    SendMessage(new WindowInteropHelper(w).Handle, WmSyscommand, new IntPtr(ScKeymenu), new IntPtr(0x20));
                });
            }
        }

        private void CloseButtonClick(object sender, RoutedEventArgs e)
        {
            ForWindowFromTemplate(sender, w => w.Close());
        }

        private void MinButtonClick(object sender, RoutedEventArgs e)
        {
            ForWindowFromTemplate(sender, w => w.WindowState = WindowState.Minimized);
        }

        private void MaxButtonClick(object sender, RoutedEventArgs e)
        {
            // Toggles the state: a maximized window is restored to Normal, and any other state
            // becomes Maximized.
            ForWindowFromTemplate(sender, w => w.WindowState = w.WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized);
        }
    }
}
