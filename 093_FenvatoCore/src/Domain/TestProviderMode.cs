/*
 * Save is the zero default; ILaunchParameters exposes this type as nullable, so having no mode
 * stays distinct from Save.
 */
namespace Fenvato.Core.Domain
{
    public enum TestProviderMode
    {
        Save,
        Load,
        LoadAdvertisements
    }
}
