namespace Fenvato.Smartpoint.Plugins.PKeys
{
    /// <summary>
    /// The key codes of a PKey command assignment and the host characters they stand for. A code
    /// is written between KEYCODE and KEYCODEEND ("&lt;TRANSMIT&gt;"); the text between codes is
    /// typed into the terminal as it is, with the host's transmit and arrow characters converted to
    /// the keyboard mode of the connection.
    /// </summary>
    internal static class Constants
    {
        internal const string KEYCODE = "<";
        internal const string KEYCODEEND = ">";

        internal const string TRANSMIT = "<TRANSMIT>";
        internal const string RELEASE = "<RELEASE>";
        internal const string NEWLINE = "<NEWLINE>";
        internal const string NEWLINEWITHOUTDISPLAY = "<NEWLINEWITHOUTDISPLAY>";
        internal const string TABHIDDEN = "<TABHIDDEN>";
        internal const string TABPOSFW = "<TABFORWARD>";
        internal const string TABPOSBW = "<TABBACKWARD>";
        internal const string CSRUP = "<CURSORUP>";
        internal const string CSRDOWN = "<CURSORDOWN>";
        internal const string CSRLEFT = "<CURSORLEFT>";
        internal const string CSRRIGHT = "<CURSORRIGHT>";
        internal const string BACKSPACE = "<BACKSPACE>";
        internal const string SORIGHT = "<HOME>";
        internal const string INSERTROW = "<INSERTROW>";
        internal const string PRINT = "<PRINT>";
        internal const string PRINTALL = "<PRINTALL>";
        internal const string HEADER = "<CLEARLINE>";
        internal const string DELETE = "<DELETE>";
        internal const string CLEARSCREENWCUR = "<CLEARSCREEN>";
        internal const string CLEARFIELD = "<CLEARFIELD>";

        /// <summary>Selects terminal window n (the digit at index 5): "&lt;WIND2&gt;".</summary>
        internal const string SELECTWD = @"^<WIND\d>$";

        /// <summary>Sends the entry in terminal window n (the digit at index 6): "&lt;WIN=W2&gt;".</summary>
        internal const string SELECTWN = @"^<WIN=W\d>$";

        /// <summary>Sends the entry in every terminal window.</summary>
        internal const string SUPERWN = "<SUPERWIN>";

        /// <summary>Heading of each terminal in a print of all terminals: record number and date.</summary>
        internal const string RECORD_NUM = "Record {0} - {1}";
        internal const string LONG_DATE = "dd MMM yyyy HH:mm";

        internal const string NEW_LINE = "\r";

        /// <summary>End-item (FI) and new-item (NI) arrows: text pieces that keep a buffered run going.</summary>
        internal const string FIARROW = "<FIARROW>";
        internal const string NIARROW = "<NIARROW>";

        /// <summary>Transmit, enter and arrow characters of the Amadeus keyboard, plain and mapped.</summary>
        internal const string AMADEUS_TRANSMIT = "\u00BB";
        internal const string AMADEUS_ENTER = "\r";
        internal const string AMADEUS_FIARROW = "\u2192";
        internal const string AMADEUS_FIARROW_MAPPED = "\u00BB";
        internal const string AMADEUS_NIARROW = "\u2190";
        internal const string AMADEUS_NIARROW_MAPPED = "\u00AB";
        internal const string AMADEUS_RIGHTARROW = "\u25BA";
        internal const string AMADEUS_RIGHTARROW_MAPPED = "\u2192";
        internal const string AMADEUS_LEFTARROW = "\u25C4";
        internal const string AMADEUS_LEFTARROW_MAPPED = "\u2190";

        /// <summary>Transmit and arrow characters of the Elsavan keyboard, plain and mapped.</summary>
        internal const string ELSAVAN_TRANSMIT = "\u2022";
        internal const string ELSAVAN_TRANSMIT_MAPPED = "\u00BB";
        internal const string ELSAVAN_NIARROW = "\u2190";
        internal const string ELSAVAN_NIARROW_MAPPED = "\u00AB";
        internal const string ELSAVAN_RIGHTARROW = "\u25BA";
        internal const string ELSAVAN_RIGHTARROW_MAPPED = "\u2192";
        internal const string ELSAVAN_LEFTARROW = "\u25C4";
        internal const string ELSAVAN_LEFTARROW_MAPPED = "\u2190";
    }
}
