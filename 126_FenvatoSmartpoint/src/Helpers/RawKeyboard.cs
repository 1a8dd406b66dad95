/*
 * Declares the handler signature for raw key events, with sender and arguments.
 */
using System.Windows;
using System.Windows.Interop;

namespace Fenvato.Smartpoint.Helpers
{
    public delegate void RawKeyEventHandler(object sender, RawKeyEventArgs args);

}
