using System;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;

namespace Fenvato.Uapi.Interfaces
{
    /// <summary>
    /// Task form of a port client's Begin/End operation pair.
    /// </summary>
    public static class FenvatoClientExtensions
    {
        /// <summary>
        /// Sends the request when called; cancelling the token aborts the client, and the call
        /// then ends in an <see cref="OperationCanceledException"/>.
        /// </summary>
        public static async Task<TResponse> serviceAsync<TRequest, TResponse>(
            this IFenvatoClient<TRequest, TResponse> client,
            TRequest request,
            CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var call = Task<TResponse>.Factory.FromAsync(client.Beginservice, client.Endservice, request, null);
            using (cancellationToken.Register(() => (client as ICommunicationObject)?.Abort()))
            {
                try
                {
                    return await call.ConfigureAwait(false);
                }
                catch (Exception) when (cancellationToken.IsCancellationRequested)
                {
                    throw new OperationCanceledException(cancellationToken);
                }
            }
        }
    }
}
