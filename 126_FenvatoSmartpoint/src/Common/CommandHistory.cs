/*
 * Holds a snapshot of one terminal command: the entry text, its time stamp, the terminal control
 * and mode, and the document content with its scroll offset, caret position and screenshot.
 * Content, TimeStamp, TerminalEntry and TerminalMode can be set only from within this assembly.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using Fenvato.Smartpoint.Controls;

namespace Fenvato.Smartpoint.Common
{
    public class CommandHistory
    {
        public CommandHistory()
        {
        }

        public FlowDocument Content { get; internal set; }
        public DateTime TimeStamp { get; internal set; }
        public string TerminalEntry { get; internal set; }
        public TEControl TEControl { get; set; }
        public TerminalMode TerminalMode { get; internal set; }
        public double ScrollPosition { get; set; }
        public TextPointer CaretPosition { get; set; }
        public BitmapSource Screenshot { get; set; }
    }
}
