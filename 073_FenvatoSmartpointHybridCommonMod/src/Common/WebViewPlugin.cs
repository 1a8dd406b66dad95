/*
 * Recognises WebView plugins by name and returns their metadata. A static dictionary is filled
 * once, on the first lookup, with two entries keyed by the lower-cased runtime file name and
 * endpoint settings. TryGetOrDefault matches a name against those settings by case-insensitive
 * substring, and both IsWebViewPlugin overloads turn its result into true or false.
 */
using System;
using System.Collections.Generic;
using Fenvato.Smartpoint.HybridCommonModule.Models;
using Fenvato.Smartpoint.HybridCommonModule.Properties;

namespace Fenvato.Smartpoint.HybridCommonModule.Common
{
    internal class WebViewPlugin
    {
        private static readonly Logger logger = Logger.Create(nameof(WebViewPlugin));

        /// <summary>
        /// Set after Initialize so that later lookups skip it; a second Initialize would throw on
        /// the duplicate keys.
        /// </summary>
        private static bool isInitialized = false;

        private static void Initialize()
        {
            WebViewPluginMetadata.Add(
                Settings.Default.WebView2RuntimeFileName.ToLower(),
                new WebViewPluginModel(PathLocation.HybridPluginFolderLocation, false, true, false)
            );

            WebViewPluginMetadata.Add(
                Settings.Default.WebView2EndPoint.ToLower(),
                new WebViewPluginModel(PathLocation.Webview2Location, true, false, true)
            );
        }

        private static void EnsureInitialized()
        {
            if (!isInitialized)
            {
                Initialize();
                isInitialized = true;
            }
        }

        /// <summary>
        /// A null pluginModel throws when PluginName is read.
        /// </summary>
        internal static bool IsWebViewPlugin(PluginModel pluginModel) =>
            IsWebViewPlugin(pluginModel.PluginName);

        internal static bool IsWebViewPlugin(string name)
        {
            return TryGetOrDefault(name) != null;
        }

        internal static WebViewPluginModel TryGetOrDefault(string name)
        {
            EnsureInitialized();
            // The runtime file name is tested first, so a name containing both settings gets the
            // runtime entry; a null name throws at ToLower.
            if (
                name.ToLower()
                    .Contains(Settings.Default.WebView2RuntimeFileName.ToLower())
            )
            {
                return WebViewPluginMetadata[
                    Settings.Default.WebView2RuntimeFileName.ToLower()
                ];
            }
            else if (
                name.ToLower().Contains(Settings.Default.WebView2EndPoint.ToLower())
            )
            {
                return WebViewPluginMetadata[
                    Settings.Default.WebView2EndPoint.ToLower()
                ];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Its static initializer runs before any static method uses it, so declaring it last does
        /// no harm.
        /// </summary>
        private static Dictionary<string, WebViewPluginModel> WebViewPluginMetadata =
            new Dictionary<string, WebViewPluginModel>();
    }
}
