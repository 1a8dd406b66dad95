/*
 * Azure table entity types, each carrying one string: an SDK assembly file name or a core plugin
 * name.
 */
using Microsoft.WindowsAzure.Storage.Table;

namespace Fenvato.Smartpoint.SdkReflector.Models
{
    public class SdkAssemblyDetails : TableEntity
    {
        public string Assemblies { get; set; }
    }

    public class CorePluginDetails : TableEntity
    {
        public string CorePlugins { get; set; }
    }
}
