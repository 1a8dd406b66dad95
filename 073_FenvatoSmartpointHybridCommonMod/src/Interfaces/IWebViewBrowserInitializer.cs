/*
 * Declares one initialization attempt that reports its outcome as an OperationResult of string.
 */
using Fenvato.Smartpoint.HybridCommonModule.Models;

namespace Fenvato.Smartpoint.HybridCommonModule.Interfaces
{
    public interface IWebViewBrowserInitializer
    {
        OperationResult<string> TryInitialize();
    }
}
