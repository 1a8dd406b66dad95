using System;

namespace Fenvato.Controls.Events.Args
{
    /// <summary>
    /// Event data that carries a line of text.
    /// </summary>
    public class TextEventArgs : EventArgs
    {
        public TextEventArgs(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }
}
