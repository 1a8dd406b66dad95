/*
 * Pairs a plugin model with the result of retrieving it, so the two travel together as one
 * read-only value. Of takes the result first and the model second, the reverse of the
 * constructor's order.
 */
namespace Fenvato.Smartpoint.HybridCommonModule.Models {
    internal class WebViewPluginRetrieveResult {
        private WebViewPluginModel webViewPluginModel;

        private OperationResult<string> retrieveResult;

        internal WebViewPluginRetrieveResult(WebViewPluginModel webViewPluginModel, OperationResult<string> retrieveResult) {
            this.webViewPluginModel = webViewPluginModel;
            this.retrieveResult = retrieveResult;
        }

        internal WebViewPluginModel WebViewPluginModel { get => webViewPluginModel; }

        internal OperationResult<string> RetrieveResult { get => retrieveResult; }

        internal static WebViewPluginRetrieveResult Of(OperationResult<string> retrieveResult, WebViewPluginModel webViewPluginModel) {
            return new WebViewPluginRetrieveResult(webViewPluginModel, retrieveResult);
        }
    }
}
