using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// Specific change information which can be used to manage notifications
    /// </summary>
    public class ServiceRule
    {
        /// <param name="key">Our key for Services Rules </param>
        public ServiceRule(string key)
        {
            // The key is stored as returned by KeyGenerationHelper.ValidateKey rather than as
            // passed in.
            Key = KeyGenerationHelper.ValidateKey(key);
        }

        /// <summary>
        /// This key can originate/be returned from the shopping platform.  This key can then be used to reference the service rule in this object.
        /// </summary>
        public string Key { get; private set; }

        /// <summary>
        /// Optional. Specifies the application level to which a service rule applies.
        /// </summary>
        public ApplicationRule ApplicationRule { get; internal set; }

        /// <summary>
        /// Optional. Specifies the application level to which a service rule applies.
        /// </summary>
        public ServiceRuleApplicationLevel ApplicationLevel { get; internal set; }
    }
}
