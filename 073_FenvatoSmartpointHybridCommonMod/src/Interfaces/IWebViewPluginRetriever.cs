/*
 * Declares asynchronous retrieval by endpoint and version, with the outcome reported as an
 * OperationResult of string.
 */
using System.Threading.Tasks;
using Fenvato.Smartpoint.HybridCommonModule.Models;

namespace Fenvato.Smartpoint.HybridCommonModule.Interfaces
{
    public interface IWebViewPluginRetriever
    {
        Task<OperationResult<string>> TryRetrieve(string endpoint, string version);
    }
}
