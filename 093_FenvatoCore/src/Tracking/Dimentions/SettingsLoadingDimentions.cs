/*
 * Empty dimensions object, so settings-loading telemetry carries only its duration measurement.
 */
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Dimentions
{
    public class SettingsLoadingDimentions : ICustomDimentions
    {
    }
}
