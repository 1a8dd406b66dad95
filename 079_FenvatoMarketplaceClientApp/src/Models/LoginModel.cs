/*
 * Wraps the authentication service. Each method builds a new service client from the services
 * config file and returns the service's MarketplaceUserData unchanged.
 */
using Fenvato.Marketplace.Services.Interface.Authentication;
using System;

namespace Fenvato.Marketplace.Client.App.Models
{
    public class LoginModel
    {
        /// <summary>
        /// Validates the host user by sign-on, PCC and GDS name. The password hash returned through
        /// the out parameter is discarded.
        /// </summary>
        public MarketplaceUserData TryLoginOnMarketplace(SmartpointUserInfo signedUser)
        {
            var service = new Marketplace.ClientLibrary.ServiceFactory(Helpers.ServicesHelper.GetConfigFilePath()).AuthenticationServiceClient();
            String passwordHash = String.Empty;
            var result = service.ValidateHostUser(out passwordHash, signedUser.SignOn, signedUser.Pcc, signedUser.GdsName);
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
