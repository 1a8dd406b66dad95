/*
 * Names the input kinds a configuration parameter can take, from simple controls such as Dropdown
 * to whole PNR parts such as Ticket or Hotel; most values equal their field names.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Constants
{
    public abstract class ConfigurationParametersInputType
    {
        public const string Dropdown = "Dropdown";
        public const string TextBox = "TextBox";
        public const string Calendar = "Calendar";
        public const string Checkbox = "Checkbox";
        public const string EmptyControl = "EmptyControl";
        public const string Ticket = "Ticket";
        public const string FiledFare = "FiledFare";
        public const string Passenger = "Passenger";
        public const string Corporate = "Corporate";
        public const string FormOfPayment = "FormOfPayment";
        public const string Car = "Car";
        public const string Hotel = "Hotel";
        public const string Air = "Air";
        public const string Snapshot = "Snapshot";
        public const string Automatic = "Automatic";
        /// <summary>
        /// This value breaks that pattern: it is upper case with a space, QC TRIGGER.
        /// </summary>
        public const string QcTrigger = "QC TRIGGER";
    }
}
