/*
 * Dimension type implementing ICustomDimentions with no properties of its own.
 */
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Dimentions
{
    public class LoyaltyLoadingDimensions : ICustomDimentions
    {
    }
}
