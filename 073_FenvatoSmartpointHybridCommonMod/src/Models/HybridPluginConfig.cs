// The texts the web plug-in download tells the agent: when it starts, and when it is done and
// the program must restart. The module's own texts are the default.
namespace Fenvato.Smartpoint.HybridCommonModule.Models
{
    public class HybridPluginConfig
    {
        public string DownloadStartMessage { get; set; }

        public string DownloadCompleteMessage { get; set; }

        public static HybridPluginConfig Default()
        {
            return new HybridPluginConfig
            {
                DownloadStartMessage = "The web browser components are being downloaded.",
                DownloadCompleteMessage = "The web browser components are installed. Restart Smartpoint to use them."
            };
        }
    }
}
