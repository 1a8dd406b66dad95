/*
 * Watches terminal entries for a case-insensitive trigger and marks matching entries as handled.
 * It also publishes a process-wide environment variable that other code in the process can read to
 * learn whether the window was never opened or has been closed. The window reference is static, so
 * every Handler instance shares it.
 */
using System;
using System.Text.RegularExpressions;
using Fenvato.Smartpoint.Common;

namespace Fenvato.Barcode.Generator.Plugin
{
    internal class Handler
    {
        private const string Trigger = "#TPBARCODE";
        private static ISmartDialogWindow spWindow = null;

        public Handler()
        {
            Initialize();
        }

        public void HandleInputCommand(TerminalEventArgs e)
        {
            Regex command = new Regex(Trigger, RegexOptions.IgnoreCase);
            if (command.Match(e.TerminalEntry).Success)
            {
                this.StartWindow();
                e.Handled = true;
            }
        }

        internal void HandleOutputCommand(TerminalEventArgs e)
        {
        }

        private void StartWindow()
        {
        }

        private void SpWindow_Closed(object sender, EventArgs e)
        {
            // Unsubscribing before the field is cleared means the closed window no longer points
            // back at this handler.
            Handler.spWindow.Closed -= SpWindow_Closed;
            Handler.spWindow = null;
            Environment.SetEnvironmentVariable("spNdcInvHelper", "Closed");
        }

        //Set global var for other plugin open state
        private void Initialize()
        {
            Environment.SetEnvironmentVariable("spNdcInvHelper", "Never Opened");
        }
    }
}
