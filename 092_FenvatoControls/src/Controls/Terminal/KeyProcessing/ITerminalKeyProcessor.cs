/*
 * Contract for handling terminal key-down and paste input at a caret position. Init supplies a
 * TerminalKeyActionSet and a TerminalDocumentFacade, and CrypticCommandsMap maps characters to
 * characters.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;

namespace Fenvato.Controls.Controls.Terminal.KeyProcessing
{
    public interface ITerminalKeyProcessor
    {
        Dictionary<char, char> CrypticCommandsMap { get; }
        void Init(TerminalKeyActionSet actionSet, TerminalDocumentFacade documentFacade);
        void ProcessTerminalKeyDown(KeyEventArgs e, TextPointer caretPosition);
        void ProcessPaste(DataObjectPastingEventArgs dataObjectPastingEventArgs);
        string SubstituteTerminalSymbols(string upper);
    }
}
