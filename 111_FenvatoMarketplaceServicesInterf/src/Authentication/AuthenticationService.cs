/*
 * Declares a WCF service contract whose four operations check user credentials in different ways
 * or fetch user data by id, each returning MarketplaceUserData, alongside an enum of lookup
 * outcomes.
 */
using System.ServiceModel;

namespace Fenvato.Marketplace.Services.Interface.Authentication
{
    [ServiceContract]
    public interface IAuthenticationService
    {
        [OperationContract]
        MarketplaceUserData ValidateUser(string userId, string password);

        [OperationContract]
        MarketplaceUserData ValidateHostUser(string signOn, string pcc, string host, out string errorMessage);

        [OperationContract]
        MarketplaceUserData ValidateFenvatoUser(string userId, string pwd);

        [OperationContract]
        MarketplaceUserData GetUserData(string userId);
    }

    public enum AuthenticationResponseResult
    {
        UserNotFound,
        MultiplesUsersFound,
        NotHandledError,
        UserFound
    }
}
