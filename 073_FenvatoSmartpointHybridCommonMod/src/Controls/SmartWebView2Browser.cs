using Microsoft.Web.WebView2.Wpf;
using Fenvato.Smartpoint.HybridCommonModule.Enums;

namespace Fenvato.Smartpoint.HybridCommonModule.Controls
{
    ///<summary>
    ///Use to create smart web view 2 browser
    /// </summary>
    public class SmartWebView2Browser : WebView2
    {
        /// <summary>
        /// Adds nothing to WebView2 and exists as a distinct type.
        /// </summary>
        public SmartWebView2Browser()
        {
        }
    }
}
