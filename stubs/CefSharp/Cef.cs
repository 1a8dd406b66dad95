// Stand-in for CefSharp.Cef, CefSettingsBase and CefSharpSettings (CefSharp), which no registry
// here serves. There is no Chromium engine here: Initialize records the settings and marks the
// engine started, so the product's once-per-process check works.
using System;
using System.Collections.Generic;

namespace CefSharp
{
    public static class Cef
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>The settings the engine was started with.</summary>
        internal static CefSettingsBase Settings { get; private set; }

        /// <summary>Starts the engine once per process; a second call fails.</summary>
        public static bool Initialize(CefSettingsBase settings)
        {
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            if (IsInitialized)
            {
                return false;
            }

            Settings = settings;
            IsInitialized = true;
            return true;
        }
    }

    /// <summary>Settings of the engine; command line switches go to the browser processes.</summary>
    public abstract class CefSettingsBase
    {
        private readonly Dictionary<string, string> commandLineArgs = new Dictionary<string, string>();

        public IDictionary<string, string> CefCommandLineArgs
        {
            get { return commandLineArgs; }
        }
    }

    public static class CefSharpSettings
    {
        /// <summary>Whether synchronous JavaScript binding (carried over WCF) may be used.</summary>
        public static bool WcfEnabled { get; set; }
    }
}
