/*
 * Names the four parts of a frequent flyer entry: number, carrier, level and name.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Constants
{
    public abstract class FrequentFlyerDataConstants
    {
        public const string Number = "NUMBER";
        public const string Carrier = "CARRIER";
        public const string Level = "LEVEL";
        public const string Name = "NAME";
    }
}
