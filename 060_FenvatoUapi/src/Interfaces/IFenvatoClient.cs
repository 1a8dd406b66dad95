using System;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace Fenvato.Uapi.Interfaces
{
    /// <summary>
    /// A generated port client of one hotel service operation: the request it sends and the
    /// response it returns.
    /// </summary>
    public interface IFenvatoClient<TRequest, TResponse>
    {
        ServiceEndpoint Endpoint { get; }

        IClientChannel InnerChannel { get; }

        TResponse service(TRequest request);

        IAsyncResult Beginservice(TRequest request, AsyncCallback callback, object asyncState);

        TResponse Endservice(IAsyncResult result);
    }
}
