using Fenvato.Marketplace.Services.Interface.Authentication;
using System;

namespace Fenvato.Marketplace.Client.App.Models
{
    public class LoginModel
    {
        public MarketplaceUserData TryLoginOnMarketplace(SmartpointUserInfo signedUser)
        {
            var service = new Marketplace.ClientLibrary.ServiceFactory(Helpers.ServicesHelper.GetConfigFilePath()).AuthenticationServiceClient();
            String passwordHash = String.Empty;
            // passwordHash starts empty and is passed by ref, so the service may write back to it.
            var result = service.ValidateHostUser(ref passwordHash, signedUser.SignOn, signedUser.Pcc, signedUser.GdsName);
            return result;
        }

        public MarketplaceUserData GetUserData(String loginName)
        {
            var service = new Marketplace.ClientLibrary.ServiceFactory(Helpers.ServicesHelper.GetConfigFilePath()).AuthenticationServiceClient();
            var result = service.GetUserData(loginName);
            return result;
        }
    }
}
