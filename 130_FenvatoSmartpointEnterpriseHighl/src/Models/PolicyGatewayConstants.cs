using Fenvato.PolicyGateway.Models.Preferencing;

namespace Fenvato.Smartpoint.Enterprise.Highlighting.Models
{
    /// <summary>
    /// Class to store all the constants related to Smartpoint Highlighting
    /// </summary>
    /// <seealso cref="Fenvato.PolicyGateway.Models.Preferencing.PreferencingMetadataConstants" />
    public class PolicyGatewayConstants : PreferencingMetadataConstants
    {
        /// <summary>
        /// Name of the metadata field that holds the images file path, added to the inherited
        /// preferencing constants.
        /// </summary>
        public const string ImagesFilePathFieldName = "ImagesFilePath";
    }
}
