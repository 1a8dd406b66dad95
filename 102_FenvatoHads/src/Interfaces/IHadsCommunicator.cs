using System.Threading;
using System.Threading.Tasks;
using RestSharp;

namespace Fenvato.Hads.Interfaces
{
    /// <summary>
    /// Posts a serialized availability request and hands back the raw response.
    /// </summary>
    public interface IHadsCommunicator
    {
        /// <summary>
        /// Without a specific client, a client for the endpoint of the current environment is made.
        /// </summary>
        Task<IRestResponse> SendRequestAsync(string requestBody, CancellationToken cancellationToken, IRestClient specificRestClient = null);
    }
}
