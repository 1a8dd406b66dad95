/*
 * Maps three carrier kinds to the single-letter codes P, K and U.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Constants
{
    public abstract class CarrierTypes
    {
        public const string Plains = "P";
        public const string Trains = "K";
        public const string Alliances = "U";
    }
}
