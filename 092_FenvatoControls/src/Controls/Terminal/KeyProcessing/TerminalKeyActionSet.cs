/*
 * Bundle of callbacks that a terminal key processor invokes to act on the terminal; the host
 * assigns them before Init, and any left unset throws NullReferenceException when its key path
 * calls it.
 */
using System;
using System.Windows.Input;

namespace Fenvato.Controls.Controls.Terminal.KeyProcessing
{
    public class TerminalKeyActionSet
    {
        public Action PlayBeep { get; set; }
        public Action Clear { get; set; }
        public Action MoveCaret { get; set; }
        public Action InputSpace { get; set; }
        public Action<KeyEventArgs> PadRight { get; set; }
        public Action HandleEnter { get; set; }
        public Action HandleTabKey { get; set; }
        public Action InsertNewPrompt { get; set; }
        public Action MoveCaretUp { get; set; }
        public Action MoveCaretDown { get; set; }
        public Action<string> InputText { get; set; }
    }
}
