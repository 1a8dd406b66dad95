namespace Fenvato.TravelData.Domain.VendorSpecific
{
    /// <summary>
    /// Represents the requirements for credentials in the search execution
    /// </summary>
    /// <remarks>
    /// CredentialsRequirementInfo is restricted to Construct since there is no external surface support for it
    /// </remarks>
    public class CredentialsRequirementInfo
    {        
        /// <summary>
        /// Create a new CredentialsRequirementInfo
        /// </summary>
        public CredentialsRequirementInfo()
        {            
        }

        /// <summary>
        /// Create a new CredentialsRequirementInfo with a specific RequiresAgencyCredential and RequiresApplicationCredential
        /// </summary>
        /// <param name="requiresAgencyCredential">Determines if an agency credential is required</param>
        /// <param name="requiresApplicationCredential">Determines if an application credential is required</param>
        public CredentialsRequirementInfo(bool requiresAgencyCredential, bool requiresApplicationCredential)
        {
            // Only this constructor sets the flags; the parameterless one leaves both null,
            // meaning not stated rather than false.
            RequiresAgencyCredential = requiresAgencyCredential;
            RequiresApplicationCredential = requiresApplicationCredential;            
        }

        /// <summary>
        /// Determines if an agency credential is required
        /// </summary>
        public bool? RequiresAgencyCredential { get; internal set; }

        /// <summary>
        /// Determines if an application credential is required
        /// </summary>
        public bool? RequiresApplicationCredential { get; internal set; }
    }
}
