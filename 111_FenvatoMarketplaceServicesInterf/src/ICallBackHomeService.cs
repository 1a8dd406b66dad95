/*
 * WCF contract with one operation that answers a NewUpdatesRequest with a NewUpdatesResponse.
 */
using System.ServiceModel;

namespace Fenvato.Marketplace.Services.Interface
{
    [ServiceContract]
    public interface ICallBackHomeService
    {
        [OperationContract]
        NewUpdatesResponse CheckForNewUpdates(NewUpdatesRequest request);
    }
}
