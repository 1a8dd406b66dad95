namespace Fenvato.Smartpoint.HybridCommonModule
{
	using Autofac;
	using Helpers.Core;
	using Interfaces;
	using Properties;
	using System;
	using Fenvato.Smartpoint.Common;
    using Container;

    [Fenvato.Smartpoint.Common.SmartPointPlugin(Id = "99821a98-7da5-49dc-9704-80694cc97926", Description = "Hybrid Common Module", Version = "1.0.0.0", Developer = "Smartpoint Desktop Team", Company = "Fenvato")]
    public class Plugin : HostPlugin
	{
		public Plugin() { }

		public override void Execute()
		{
			// Terminal hooks are attached only once Smartpoint reports ready.
			CoreHelper.Instance.OnSmartpointReady += OnSmartpointReady;
		}

		private void OnSmartpointReady(object sender, CoreHelperEventArgs e)
		{
			CoreHelper.Instance.TerminalCommunication.OnTerminalPreSend += TerminalCommunication_OnTerminalPreSend;

			// The hybrid browser opens only where the WebView2 runtime is installed: the flag that
			// WebViewBrowserInitializer reads from the general storage.
			try
			{
				Microsoft.Web.WebView2.Core.CoreWebView2Environment.GetAvailableBrowserVersionString();
				CoreHelper.Instance.StoreValueInGeneralStorage("IsBrowserEnvironmentAvailable", true);
			}
			catch (Microsoft.Web.WebView2.Core.WebView2RuntimeNotFoundException)
			{
			}
        }

        private void TerminalCommunication_OnTerminalPreSend(object sender, TerminalEventArgs e)
        {
			// CompareTo is ordinal-insensitive to nothing here: only an exact culture-equal match
			// of the whole entry triggers the command.
			if (e.TerminalEntry.CompareTo("#EMBEDDED-BROWSER-ON") == 0)
			{
				// Marking the entry handled and emptying it keeps the command from going on to the host as a
				// normal terminal entry.
				e.Handled = true;
				e.TerminalEntry = string.Empty;
				Settings.Default.EmbedBrowser = true;
				// Save persists the choice across sessions.
				Settings.Default.Save();
				SmartpointContainer.Instance.Resolve<IUIHelperWrapper>().ShowMessageInTerminal(Resource.EmbeddedBrowserTrue);
			}

			if (e.TerminalEntry.CompareTo("#EMBEDDED-BROWSER-OFF") == 0)
			{
				e.Handled = true;
				e.TerminalEntry = string.Empty;
				Settings.Default.EmbedBrowser = false;
				Settings.Default.Save();
				SmartpointContainer.Instance.Resolve<IUIHelperWrapper>().ShowMessageInTerminal(Resource.EmbeddedBrowserFalse);
			}
		}
	}
}
