/*
 * Holds two benchmarking command codes, 1V and 1G, one per reservation system.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Constants
{
    public abstract class CommandTypesConstants
    {
        public const string ApolloBenchmarking = "1V";
        public const string ElsavanBenchmarking = "1G";
    }
}
