/*
 * Declares a plugin contract with a single Download operation.
 */
namespace Fenvato.Smartpoint.HybridCommonModule.Interfaces
{
    public interface IHybridPlugin
    {
        void Download();
    }
}
