namespace Fenvato.Marketplace.ClientLibrary.MPLoginService {
    using System.ServiceModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="MPLoginService.IAuthenticationService")]
    public interface IAuthenticationService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAuthenticationService/ValidateUser", ReplyAction="http://tempuri.org/IAuthenticationService/ValidateUserResponse")]
        Fenvato.Marketplace.Services.Interface.Authentication.MarketplaceUserData ValidateUser(string userId, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAuthenticationService/ValidateHostUser", ReplyAction="http://tempuri.org/IAuthenticationService/ValidateHostUserResponse")]
        Fenvato.Marketplace.Services.Interface.Authentication.MarketplaceUserData ValidateHostUser(out string errorMessage, string signOn, string pcc, string host);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAuthenticationService/ValidateFenvatoUser", ReplyAction="http://tempuri.org/IAuthenticationService/ValidateFenvatoUserResponse")]
        Fenvato.Marketplace.Services.Interface.Authentication.MarketplaceUserData ValidateFenvatoUser(string userId, string pwd);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IAuthenticationService/GetUserData", ReplyAction="http://tempuri.org/IAuthenticationService/GetUserDataResponse")]
        Fenvato.Marketplace.Services.Interface.Authentication.MarketplaceUserData GetUserData(string userId);
    }
}
