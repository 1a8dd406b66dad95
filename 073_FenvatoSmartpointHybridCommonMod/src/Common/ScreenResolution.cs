/*
 * Extension that returns a percentage of a double, e.g. 1920.0.Percentage(50) gives 960.
 */
using System.Windows;

namespace Fenvato.Smartpoint.HybridCommonModule.Common
{
    internal static class ScreenResolution
    {
        internal static double Percentage(this double value, int percentage)
        {
            return value * percentage / 100;
        }
    }
}
