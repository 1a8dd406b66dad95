using System.Collections.ObjectModel;
using System.Linq;

namespace Fenvato.TravelData.SharedServices.Common
{
    /// <summary>
    /// The shared (service oriented) services the travel model talks to.
    /// </summary>
    public static class SharedServicesManager
    {
        /// <summary>
        /// The versions of the shared service clients loaded: each as its assembly name and
        /// version.
        /// </summary>
        public static ReadOnlyCollection<string> ServicesVersionList
        {
            get
            {
                var assembly = typeof(SharedServicesManager).Assembly.GetName();
                return new[] { assembly.Name + " " + assembly.Version }.ToList().AsReadOnly();
            }
        }
    }
}
