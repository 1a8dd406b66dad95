using System;

namespace Fenvato.Smartpoint.Marketplace.Core
{
    /// <summary>
    /// Raised by a browser host when a page asks for a new window.
    /// </summary>
    public class EvaluateNewWindowEventArgs : EventArgs
    {
    }

    public delegate void EvaluateNewWindowEventHandler(object sender, EvaluateNewWindowEventArgs e);
}
