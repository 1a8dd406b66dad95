namespace Fenvato.Smartpoint.Plugins.PKeys.Helper
{
    /// <summary>
    /// The markers the PKeys editor inserts into a key assignment for the keys that stand for a
    /// terminal function rather than a character (CaretAwareTextBox): each is a code written like
    /// the other key codes, between "&lt;" and "&gt;".
    /// </summary>
    internal static partial class CommandHelper
    {
        internal const string RealMac = "<MAC>";
        internal const string RealControl = "<CONTROL>";
        internal const string RealSelect = "<SELECT>";
        internal const string CommandTranslateFrom = "<TRANSLATE>";
        internal const string CommandDeleteHook = "<DELETEHOOK>";
        internal const string SimpleMarker = "<MARKER>";
        internal const string EnterText = "<TEXT>";
        internal const string ChangeEntryMode = "<ENTRYMODE>";
        internal const string ChangeColorMode = "<COLOR>";
        internal const string RepeatFunction = "<REPEAT>";
        internal const string RepeatActionToTheEnd = "<REPEATTOEND>";
        internal const string YesNo = "<YESNO>";
        internal const string RecallCommand = "<RECALL>";
        internal const string MakeControlAreaMac = "<CONTROLAREAMAC>";
        internal const string SendToPrinter = "<SENDTOPRINTER>";
        internal const string MarkerAndRetainOn = "<MARKERRETAIN>";
        internal const string ForceAgentClass = "<AGENTCLASS>";
        internal const string EncryptMarker = "<ENCRYPT>";
        internal const string LineContinueMarkerAndRetainOn = "<LINECONTINUE>";
        internal const string Highlight = "<HIGHLIGHT>";
        internal const string UnderlineText = "<UNDERLINE>";
        internal const string Print = "<PRINT>";
        internal const string BreakMarker = "<BREAK>";
        internal const string HexadecimalModifier = "<HEX>";

        /// <summary>
        /// Name of the keyboard mapping on which Shift+8 is the translate marker.
        /// </summary>
        internal const string TheSimple = "The Simple";
    }
}
