/*
 * Request body that carries the license key for a token request.
 */
namespace Fenvato.SmartPanelPlus.PolicyBridge.Models
{
    public class RequestToken
    {
        public string Key { get; set; }
    }
}
