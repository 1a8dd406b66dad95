/*
 * Declares one generic call: a port client is built by the given factory from a binding and
 * endpoint address, and its typed response comes back as a task.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Threading.Tasks;
using Fenvato.Uapi.HotelService;

namespace Fenvato.Uapi.Interfaces
{
    /// <summary>
    /// Makes authenticated calls to the hotel services through port clients it creates.
    /// </summary>
    public interface IClientHelper
    {
        /// <summary>
        /// The client constraints match what FenvatoClientExtensions.serviceAsync needs: an
        /// IFenvatoClient for the Begin/End pair, and an ICommunicationObject it can abort when the
        /// token is cancelled.
        /// </summary>
        Task<TResponse> CallAsync<TClient, TRequest, TResponse>(
            Func<Binding, EndpointAddress, TClient> proxyCreator,
            TRequest request,
            CancellationToken cancellationToken)
            where TClient : IFenvatoClient<TRequest, TResponse>, IDisposable, ICommunicationObject, new()
            where TRequest : BaseReq, new()
            where TResponse : BaseRsp, new();
    }
}
