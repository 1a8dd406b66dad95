/*
 * Builds one process-wide plugin object from an access verifier, a web plugin file, a metadata
 * retriever, a plugin processor and a browser helper wrapper. Both public Create overloads return
 * the stored instance if it exists. Otherwise they build default collaborators and pass them to
 * the internal Create, which constructs the instance once under a lock. Once an instance exists, a
 * configuration passed to a later Create call has no effect. Download only logs a message.
 */
using System.ComponentModel;
using Fenvato.Smartpoint.HybridCommonModule.Common;
using Fenvato.Smartpoint.HybridCommonModule.Interfaces;
using Fenvato.Smartpoint.HybridCommonModule.Models;

namespace Fenvato.Smartpoint.HybridCommonModule.Implementations;

public class HybridPlugin : IHybridPlugin
{
    private static readonly Logger logger = Logger.Create(nameof(HybridPlugin));
    /// <summary>
    /// Shared by every Create overload. It is set once and never cleared, so all callers get the
    /// first plugin built.
    /// </summary>
    private static HybridPlugin instance;
    private static readonly object lockObject = new object();

    private readonly IAccessVerifier accessVerifier;
    private readonly IStandardWebPluginFile standardWebPluginFile;
    private readonly IWebViewPluginMetadataRetriever pluginMetadataRetriever;
    private readonly IWebViewPluginProcessor pluginProcessor;
    private readonly IBrowserHelperWrapper browserHelperWrapper;

    internal BackgroundWorker backgroundWorker = new BackgroundWorker();

    private HybridPlugin(IAccessVerifier accessVerifier,  IStandardWebPluginFile standardWebPluginFile, IWebViewPluginMetadataRetriever pluginMetadataRetriever,
        IWebViewPluginProcessor pluginProcessor,
        IBrowserHelperWrapper browserHelperWrapper)
    {
        this.accessVerifier = accessVerifier;
        this.standardWebPluginFile = standardWebPluginFile;
        this.pluginMetadataRetriever = pluginMetadataRetriever;
        this.pluginProcessor = pluginProcessor;
        this.browserHelperWrapper = browserHelperWrapper;
    }

    /// <summary>
    /// Performs no download. It only logs, because the runtime in use is the installed evergreen
    /// WebView2.
    /// </summary>
    public void Download()
    {
        logger.LogInfo($"Download is not required for WebView2 EVERGREEN version");
    }

    /// <summary>
    /// The ?? short-circuits, so once an instance exists none of the default collaborators below
    /// are constructed.
    /// </summary>
    public static HybridPlugin Create() => instance ?? Create(new AccessVerifier(),
        new StandardWebPluginFile(),
        new TerminalCommandPluginMetadataRetriever(),
        WebViewPluginProcessor.Create(HybridPluginConfig.Default()),
        WebViewBrowserHelperWrapper.Create());

    /// <summary>
    /// The configuration only reaches the processor of the first instance created. If an instance
    /// already exists, this returns it unchanged.
    /// </summary>
    public static HybridPlugin Create(HybridPluginConfig hybridPluginConfig) => instance ?? Create(new AccessVerifier(),
        new StandardWebPluginFile(),
        new TerminalCommandPluginMetadataRetriever(),
        WebViewPluginProcessor.Create(hybridPluginConfig),
        WebViewBrowserHelperWrapper.Create());

    internal static HybridPlugin Create(IAccessVerifier accessVerifier,
        IStandardWebPluginFile standardWebPluginFile,
        IWebViewPluginMetadataRetriever pluginMetadataRetriever,
        IWebViewPluginProcessor pluginProcessor,
        IBrowserHelperWrapper browserHelperWrapper)
    {
        // The unlocked check avoids taking the lock on every call after the first one.
        if (instance is null)
        {
            lock (lockObject)
            {
                // Rechecked inside the lock because two threads can both pass the outer null
                // check. The thread that arrives second keeps the existing instance and discards
                // its own arguments.
                instance ??= new HybridPlugin(accessVerifier, standardWebPluginFile, pluginMetadataRetriever, pluginProcessor, browserHelperWrapper);
            }
        }

        return instance;
    }
}
