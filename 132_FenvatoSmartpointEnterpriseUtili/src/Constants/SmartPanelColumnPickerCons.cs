/*
 * Names the columns offered in a smart panel column picker.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Constants
{
    public abstract class SmartPanelColumnPickerCons
    {
        public const string MultiAirportFrom = "MULTIAIRPORT FROM";
        public const string MultiAirportTo = "MULTIAIRPORT TO";
        public const string Time = "TIME";
        public const string Cabin = "CABIN";
        public const string Direct = "DIRECT";
        public const string Carriers = "I/E/O CARRIERS";
        /// <summary>
        /// The two connection columns share the I/E/S prefix and differ only in the trailing ONE or
        /// TWO.
        /// </summary>
        public const string ConnectionOne = "I/E/S CONNECTION ONE";
        public const string ConnectionTwo = "I/E/S CONNECTION TWO";
    }
}
