/*
 * Declares one operation that creates its file when that file does not already exist.
 */
namespace Fenvato.Smartpoint.HybridCommonModule.Interfaces
{
    public interface IStandardWebPluginFile
    {
        void CreateIfNotExist();
    }
}
