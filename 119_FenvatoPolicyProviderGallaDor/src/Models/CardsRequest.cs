/*
 * Holds the three values sent as the JSON body of the rail policy request: a session token, a
 * security context token and the current GDS code.
 */
namespace Fenvato.PolicyProvider.GallaDor.Models
{
    public class CardsRequest
    {
        public string SessionToken { get; set; }
        public string SecurityContextToken { get; set; }
        public string CurrentGDSCode { get; set; }
    }
    
}
