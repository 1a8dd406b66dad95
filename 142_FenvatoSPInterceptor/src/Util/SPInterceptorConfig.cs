using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.XPath;
using Fenvato.SPInterceptor.Apps;
using Fenvato.SPInterceptor.Commands;
using Fenvato.SPInterceptor.Exceptions;

namespace Fenvato.SPInterceptor.Util
{
    /// <summary>
    /// The interceptor configuration: the host entries (commands) and apps of
    /// <see cref="FileName"/> beside the plug-in, with the custom action assembly its SPAudit
    /// element names. Read once, on first use.
    /// </summary>
    public sealed class SPInterceptorConfig
    {
        /// <summary>Name of the configuration file beside the plug-in.</summary>
        public const string FileName = "SPInterceptor.xml";

        private static readonly object Sync = new object();

        private static SPInterceptorConfig instance;

        private SPInterceptorConfig(string path)
        {
            XPathNavigator navigator;
            Assembly customActions = null;
            try
            {
                navigator = new XPathDocument(path).CreateNavigator();
                string customActionFile = navigator.SelectSingleNode("SPAudit/@CustomActionAssembly")?.Value;
                if (!string.IsNullOrWhiteSpace(customActionFile))
                {
                    customActions = Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(path), customActionFile.Trim()));
                }
            }
            catch (Exception ex)
            {
                throw new SPInterceptorConfigLoadException("The SP Interceptor configuration " + path + " could not be read: " + ex.Message, ex);
            }

            this.Commands = ConfigHelper.LoadCommands(navigator, customActions);
            this.Apps = ConfigHelper.LoadApps(navigator, customActions);
        }

        /// <summary>The configuration, read from beside the plug-in on first use.</summary>
        public static SPInterceptorConfig Instance
        {
            get
            {
                lock (Sync)
                {
                    return instance ?? (instance = new SPInterceptorConfig(DefaultPath));
                }
            }
        }

        /// <summary>The configuration file beside the plug-in assembly.</summary>
        private static string DefaultPath
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(SPInterceptorConfig).Assembly.Location), FileName); }
        }

        /// <summary>The intercepted host entries, in file order.</summary>
        public ICollection<ISmartCommand> Commands { get; private set; }

        /// <summary>The apps (EXE apps first, then browser apps).</summary>
        public ICollection<ISmartApp> Apps { get; private set; }
    }
}
