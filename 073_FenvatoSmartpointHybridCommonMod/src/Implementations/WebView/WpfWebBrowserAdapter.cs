/*
 * Wraps a WPF WebView2 control behind IWpfWebBrowserAdapter. It builds JavaScript calls and runs
 * them with a bounded blocking wait, and it forwards navigation straight to the control.
 */
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Web.WebView2.Wpf;
using Newtonsoft.Json;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.HybridCommonModule.Common;
using Fenvato.Smartpoint.HybridCommonModule.Interfaces;
using Fenvato.Smartpoint.HybridCommonModule.Models;
using Fenvato.TravelData.HostAccess;

namespace Fenvato.Smartpoint.HybridCommonModule.Implementations.WebView
{
    public class WpfWebBrowserAdapter : IWpfWebBrowserAdapter
    {
        private const int DefaultScriptExecutionTimeout = 2000;

        private WebView2 browser;

        private readonly Logger logger = Logger.Create("WpfWebBrowserAdapter");

        public WpfWebBrowserAdapter(WebView2 browser)
        {
            this.browser = browser;
        }

        /// <summary>
        /// Yields an empty string when there is no browser or no current source.
        /// </summary>
        public string Address => this.browser?.Source?.AbsoluteUri ?? string.Empty;

        public bool IsBrowserInitialized => this.browser?.IsInitialized ?? false;

        public WebView2 Browser => this.browser;

        public void ExecuteScriptAsync(string functionName, params object[] parameters)
        {
            // Each argument is JSON-serialized and joined with ", ". For example, ("f", 1, "a")
            // gives f(1, "a");.
            string script = functionName + "(";
            for (int i = 0; i < parameters.Length; i++)
            {
                script += JsonConvert.SerializeObject(parameters[i]);
                if (i < parameters.Length - 1)
                {
                    script += ", ";
                }
            }

            script += ");";

            // The call blocks through WaitWithPumping until the script finishes or 2000 ms pass.
            // The script is not cancelled on timeout, and its result is discarded; only both task
            // statuses are logged.
            var timerTask = Task.Delay(DefaultScriptExecutionTimeout);
            // CoreWebView2 stays null until the control's core is initialized, so calling this
            // earlier throws.
            var scriptTask = this.browser.CoreWebView2.ExecuteScriptAsync(script);

            Task.WhenAny(timerTask, scriptTask).WaitWithPumping();
            this.logger.LogInfo($"(TimerTaskStatus={timerTask.Status}, ScriptTaskStatus={scriptTask.Status})");
        }

        public void Load(string url)
        {
            this.browser.CoreWebView2.Navigate(url);
        }

        public void ShowDevTools()
        {
        }

        public void LoadHtml(string html, string url)
        {
            this.browser.NavigateToString(html);
        }

        public UIElement GetBrowserComponent()
        {
            return this.browser;
        }
    }
}
