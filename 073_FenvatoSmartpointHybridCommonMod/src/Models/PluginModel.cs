/*
 * Describes a plugin's name, version and endpoint as an Azure table entity, which inherits its
 * keys and timestamp from TableEntity.
 */
using Microsoft.WindowsAzure.Storage.Table;

namespace Fenvato.Smartpoint.HybridCommonModule.Models {
    public class PluginModel : TableEntity {
        public string PluginName { get; set; }
        public string PluginVersion { get; set; }
        public string Endpoint { get; set; }
    }
}
