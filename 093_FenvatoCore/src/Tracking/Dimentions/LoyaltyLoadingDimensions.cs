/*
 * Empty dimensions object, so loyalty-loading telemetry carries measurements only.
 */
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Dimentions
{
    public class LoyaltyLoadingDimensions : ICustomDimentions
    {
    }
}
