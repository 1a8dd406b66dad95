/*
 * Builds WCF client channels from endpoint settings in a config file chosen at run time, not the
 * application's own config. Both methods open the mapped file and create a
 * ConfigurationChannelFactory for the named endpoint. They may then set username credentials. Next
 * they lift the serializer's object-graph item limit on every operation and assign the new channel
 * to the ref parameter. The two methods differ only in where the credentials come from.
 */
using System;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;

namespace Fenvato.Marketplace.ClientLibrary
{
    internal static class ServiceHelper
    {
        /// <summary>
        /// Credentials are set only when uid and token are both non-empty. A null or empty value
        /// for either one yields a factory with no username credentials.
        /// </summary>
        internal static void GetClient<T>(ref T client, string bindingConfiguration, string uid, string token, string configFileName )
        {
            ExeConfigurationFileMap configMap = new ExeConfigurationFileMap();
            configMap.ExeConfigFilename = configFileName;
            // ConfigurationUserLevel.None reads just the mapped file, without any per-user
            // configuration layers.
            Configuration exeConfiguration = ConfigurationManager.OpenMappedExeConfiguration(configMap, ConfigurationUserLevel.None);

            var channelFactoryWithConfig = new ConfigurationChannelFactory<T>(bindingConfiguration, exeConfiguration, null);

            if (!string.IsNullOrEmpty(uid) && !string.IsNullOrEmpty(token))
            {
                channelFactoryWithConfig.Credentials.UserName.UserName = uid;
                channelFactoryWithConfig.Credentials.UserName.Password = token;
            }

            // Setting MaxItemsInObjectGraph to Int32.MaxValue on each operation lets large
            // messages deserialize instead of stopping at the serializer's default item limit. It
            // is done before CreateChannel, which opens the factory.
            foreach (OperationDescription op in channelFactoryWithConfig.Endpoint.Contract.Operations)
            {
                var dataContractBehavior =
                    op.Behaviors.Find<DataContractSerializerOperationBehavior>();

                if (dataContractBehavior != null)
                {
                    dataContractBehavior.MaxItemsInObjectGraph = Int32.MaxValue;
                }
            }

            // The channel is typed as the contract T, so T must be the service contract interface
            // named in the endpoint configuration.
            client = channelFactoryWithConfig.CreateChannel();
        }

        /// <summary>
        /// When secure is true, fixed username credentials written into this method are applied
        /// instead of caller-supplied ones; when it is false, the channel has none.
        /// </summary>
        internal static void GetUsageDataClient<T>(ref T client, string bindingConfiguration, bool secure, string configFileName)
        {
            ExeConfigurationFileMap configMap = new ExeConfigurationFileMap();
            configMap.ExeConfigFilename = configFileName;
            Configuration exeConfiguration = ConfigurationManager.OpenMappedExeConfiguration(configMap, ConfigurationUserLevel.None);

            var channelFactoryWithConfig = new ConfigurationChannelFactory<T>(bindingConfiguration, exeConfiguration, null);
               
            if (secure)
            {
                channelFactoryWithConfig.Credentials.UserName.UserName = "usage.client@service.example";
                channelFactoryWithConfig.Credentials.UserName.Password = "<password>";
            }

            foreach (OperationDescription op in channelFactoryWithConfig.Endpoint.Contract.Operations)
            {
                var dataContractBehavior =
                    op.Behaviors.Find<DataContractSerializerOperationBehavior>();

                if (dataContractBehavior != null)
                {
                    dataContractBehavior.MaxItemsInObjectGraph = Int32.MaxValue;
                }
            }

            client = channelFactoryWithConfig.CreateChannel();
        }
    }
}
