/*
 * Exposes the current environment type as a single read-only value.
 */
using Fenvato.Core.Settings;

namespace Fenvato.Core.Interfaces
{
    public interface ISmartpointEnvironmentInfo
    {
        SmartpointEnvironmentType SmartpointEnvironment { get; }
    }
}
