namespace Fenvato.Smartpoint.Plugins.PKeys
{
    /// <summary>
    /// The nested command markers of a key assignment: Ctrl+digit and Alt+digit are written as
    /// "&lt;CTRL5&gt;" and "&lt;ALT5&gt;"; an assignment is parsed into codes from the first "&lt;" on.
    /// </summary>
    internal static class Amadeus
    {
        internal const string RecallOpenTag = "<";
        internal const string StartNestedCommand = "<CTRL";
        internal const string StartAltNestedCommand = "<ALT";
        internal const string StopNestedCommand = ">";
    }
}
