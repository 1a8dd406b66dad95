/*
 * Declares a factory that hands out the browser, UI, environment and Pnr helper wrappers.
 */
namespace Fenvato.Smartpoint.HybridCommonModule.Interfaces
{
    public interface IHybridPluginFactory
    {
        IBrowserHelperWrapper BrowserHelperWrapper();

        IUIHelperWrapper UIHelperWrapper();

        IEnvHelperWrapper EnvHelperWrapper();

        IPnrHelperWrapper PnrHelperWrapper();
    }
}
