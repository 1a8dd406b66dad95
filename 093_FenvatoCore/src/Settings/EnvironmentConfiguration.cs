/*
 * Deployment environment the settings target, from development to production.
 */
namespace Fenvato.Core.Settings
{
    public enum EnvironmentConfiguration
    {
        Development,
        Staging,
        PreProduction,
        Production
    }
}
