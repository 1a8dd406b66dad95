/*
 * Groups the text keys for designer activities: their types, the screens they appear on, the
 * reservation system and match rule that trigger them, and the hash-prefixed trigger commands.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Constants
{
    public abstract class ActivityTypes
    {
        public const string Bar = "BAR";
        public const string BarCreation = "BAR CREATION";
        public const string Par = "PAR";
        public const string ParCreation = "PAR CREATION";
        public const string GlobalLabels = "GLOBAL LABELS";
        public const string AddToBooking = "ADD TO BOOKING";
        public const string QualityControl = "QUALITY CONTROL";
    }

    public abstract class ActivityScreenTypes
    {
        public const string Bar = "BAR";
        public const string Par = "PAR";
        /// <summary>
        /// The global screen key is GLOBAL VALUES, not GLOBAL LABELS as in ActivityTypes.
        /// </summary>
        public const string Global = "GLOBAL VALUES";
    }

    /// <summary>
    /// Reservation system that triggers an activity; BOTH covers Elsavan and Apollo together.
    /// </summary>
    public abstract class ActivityTriggerCore
    {
        public const string Elsavan = "ELSAVAN";
        public const string Apollo = "APOLLO";
        /// <summary>
        /// BOTH is a third value of its own, so code checking for one system must also accept BOTH
        /// to cover it.
        /// </summary>
        public const string Both = "BOTH";
    }

    public abstract class ActivityTriggerAction
    {
        public const string Equals = "EQUALS";
        public const string StartsWith = "STARTS WITH";
        public const string EndsWith = "ENDS WITH";
        public const string OnlyOnceNotepad = "ONLY ONCE NOTEPAD";
    }

    public abstract class ActivityTriggerCommand
    {
        /// <summary>
        /// Each command is five characters: a hash followed by four upper-case letters.
        /// </summary>
        public const string GLOBAL = "#GLOB";
        public const string BAR = "#CBAR";
        public const string PAR = "#CPAR";
    }
}
