/*
 * Two stored flags, AllowDisplay and AllowOverWrite, both false by default.
 */
namespace Fenvato.ContentBrokerProxy.Models
{
    public class SettingsModel
    {
        public bool AllowDisplay { get; set; }
        public bool AllowOverWrite { get; set; }        
    }
}
