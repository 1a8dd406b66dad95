/*
 * Azure storage connection strings, the loyalty blob container name and the Application Insights
 * tracking id.
 */
using Fenvato.Core.Logging;

namespace Fenvato.Core.Settings.Interfaces
{
    public interface IAzureSettings
    {
        string InstallationLogsBlobConnectionString { get; }

        string AzureStorageConnectionString { get; }

        string LoyalityBlobContainerName { get; }

        string ApplicationInsightsTrackingId { get; }
    }
}
