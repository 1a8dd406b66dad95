using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Table;
using Fenvato.Smartpoint.SdkReporter.Properties;

namespace Fenvato.Smartpoint.SdkReporter.Common
{
    /// <summary>
    /// The one connection of the SDK reporter to its table storage account, named by the
    /// StorageConnectionString setting.
    /// </summary>
    public sealed class Connection
    {
        private static readonly Connection instance = new Connection();

        private Connection()
        {
        }

        public static Connection Instance => instance;

        /// <summary>
        /// A client for the table service of the account the setting names now; the setting is
        /// read on each call, so a changed setting takes effect on the next table looked up.
        /// </summary>
        public CloudTableClient CloudTableClient =>
            CloudStorageAccount.Parse(Settings.Default.StorageConnectionString).CreateCloudTableClient();
    }
}
