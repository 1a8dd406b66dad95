/*
 * Hands out WCF channels for four service contracts. ServiceHelper.GetClient builds each channel
 * from a named binding configuration in the file passed to the constructor. The callback-home and
 * instrumentation channels carry the caller's user id and token as username credentials. The
 * authentication and configuration channels are created with no credentials. Every call builds a
 * new channel factory and channel.
 */
using Fenvato.Marketplace.ClientLibrary.MPCallbackHome;
using Fenvato.Marketplace.ClientLibrary.MPConfigurationService;
using Fenvato.Marketplace.ClientLibrary.MPInstrumentation;
using Fenvato.Marketplace.ClientLibrary.MPLoginService;


namespace Fenvato.Marketplace.ClientLibrary
{
    public class ServiceFactory
    {
        readonly private string configfilename;
         public ServiceFactory(string configfilename)
        {
            this.configfilename = configfilename;
        }

         /// <summary>
         /// uid and token become credentials only if both are non-empty; otherwise the channel is
         /// built without them.
         /// </summary>
         public ICallBackHomeService CallBackHomeServiceClient(string uid, string token)
        {
            ICallBackHomeService communicationService = null;
            ServiceHelper.GetClient(ref communicationService, "CustomBinding_ICallBackHomeService", uid, token, configfilename);
            return communicationService;
        }

         public IInstrumentationService InstrumentationServiceClient(string uid, string token)
         {
             IInstrumentationService instrumentationService = null;
             ServiceHelper.GetClient(ref instrumentationService, "CustomBinding_IInstrumentationService", uid, token, configfilename);
             return instrumentationService;
         }

         /// <summary>
         /// Passing null for both uid and token makes GetClient skip its credential step.
         /// </summary>
         public IAuthenticationService AuthenticationServiceClient()
         {
             IAuthenticationService authenticationService = null;
             ServiceHelper.GetClient(ref authenticationService, "BasicHttpBinding_IAuthenticationService", null, null, configfilename);
             return authenticationService;
         }

         public IConfigurationService ConfigurationServiceClient()
         {
             IConfigurationService configurationService = null;
             ServiceHelper.GetClient(ref configurationService, "BasicHttpBinding_IConfigurationService", null, null, configfilename);
             return configurationService;
         }
    }
}
