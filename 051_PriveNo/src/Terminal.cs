using System;

namespace PriveNo
{
    /// <summary>
    /// Delegate for updating <see cref="Terminal.LogicalStatus"/> and
    /// <see cref="Terminal.SocketConnected"/> properties.
    /// </summary>
    /// <param name="sender">The <see cref="Terminal"/> that has the event being raised.</param>
    /// <param name="LEID">The Logical ID of the <see cref="Terminal"/>.</param>
    public delegate
        void TerminalWiredUpEventHandler(Object sender, Int32 LEID);

    /// <summary>
    /// The disconnect and dispose events share one argument type, so one handler method can serve
    /// both.
    /// </summary>
    public delegate void TerminalDisconnectedEventHandler(Object sender, TerminalDisconnectEventArgs e);

    public delegate void TerminalDisposedEventHandler(Object sender, TerminalDisconnectEventArgs e);

    public delegate void TerminalErrorEventHandler(Object sender, System.IO.ErrorEventArgs e);
}
