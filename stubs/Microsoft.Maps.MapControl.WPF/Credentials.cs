// Stand-in for the credentials providers of the Bing Maps WPF control, which no registry here
// serves. The key is only kept: this stand-in fetches no map imagery.
namespace Microsoft.Maps.MapControl.WPF.Core
{
    /// <summary>Supplies the credentials the map uses with the map service.</summary>
    public abstract class CredentialsProvider
    {
    }
}

namespace Microsoft.Maps.MapControl.WPF
{
    /// <summary>Credentials given as the application's map key.</summary>
    public class ApplicationIdCredentialsProvider : Core.CredentialsProvider
    {
        public ApplicationIdCredentialsProvider(string applicationId)
        {
            ApplicationId = applicationId;
        }

        public string ApplicationId { get; private set; }
    }
}
