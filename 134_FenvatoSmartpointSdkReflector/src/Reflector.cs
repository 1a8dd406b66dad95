/*
 * Starts a full scan of the machine's plugins on a background task and returns without waiting for
 * it to finish.
 */
using Fenvato.Smartpoint.SdkReflector.Interfaces;
using Fenvato.Smartpoint.SdkReflector.Wrappers;

namespace Fenvato.Smartpoint.SdkReflector
{
    public class Reflector
    {
        readonly IReflectorHelperWrapper reflectorHelperWrapper = new ReflectorHelperWrapper();

        public void InspectComputer(bool inspectCorePlugins)
        {
            reflectorHelperWrapper.InspectComputerAsync(inspectCorePlugins);
        }
    }
}
