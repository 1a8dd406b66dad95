using System.Windows.Controls;

using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.SmartRefunds.Plugin.Common;

namespace Fenvato.SmartRefunds.Plugin
{
    /// <summary>
    /// Plugin definition. This is defined using the class attribute SmartPointPlugin, which links this class
    /// as a Smartpoint plugin. This allows Smartpoint to set you own core type class to the CoreHelper and
    /// allows additional meta data to be associated with the plugin (developer, version, etc). 
    /// </summary>
    [SmartPointPlugin(
        Developer = "Alex Example",
        Company = "Fenvato",
        Description = "Refund GUI of existing host Refund feature.",
        Build = "7.1",
        Version = "1.0",
        Id = "c9013758-499c-4288-9d54-acaa2c5acca9"
        )]
    public class Plugin : HostPlugin
    {
        /// <summary>
        /// The main entry point for a plugin. This is called when the plugin instance gets created.
        /// </summary>
        private Handler handler;
        public override void Execute()
        {
            // Subscribing before the handler exists is harmless because OnSmartpointReady only
            // reads the handler later, once the core is ready.
            CoreHelper.Instance.OnSmartpointReady += OnSmartpointReady;
            // One Handler per plugin instance; the terminal hooks and the menu both reach it
            // through this field.
            handler = new Handler();
        }

        /// <summary>
        /// Event handler fires when the core of Smartpoint is ready to start using the Logger and the 
        /// terminal comm. Best place to add all event handlers.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSmartpointReady(object sender, CoreHelperEventArgs e)
        {
            // Terminal events are hooked here rather than in Execute because the terminal
            // communication is only usable once Smartpoint reports ready.
            CoreHelper.Instance.TerminalCommunication.OnTerminalPreSend += OnTerminalPreSend;
            CoreHelper.Instance.TerminalCommunication.OnTerminalPreResponse += OnTerminalPreResponse;
            
            // The global handler must be set before the menu item is added, since the view model
            // reaches the window through Helper.GlobalHandler.
            Helper.GlobalHandler = handler;
            Helper.AddMenuItem();
        }

        /// <summary>
        /// Handles events before commands are send to host.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTerminalPreSend(object sender, TerminalEventArgs e)
        {
            // Every outgoing entry passes through here; the handler marks only its own command as
            // handled and leaves others untouched.
            handler.HandleInputCommand(e);
        }

        /// <summary>
        /// Handles data to be shown on Terminal Emulator
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTerminalPreResponse(object sender, TerminalEventArgs e)
        {
            handler.HandleOutputCommand(e);
        }
    }
}
