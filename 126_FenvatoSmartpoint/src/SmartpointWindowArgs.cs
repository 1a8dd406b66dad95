/*
 * Event data that carries a rectangle, NewSize, for a smartpoint window.
 */
namespace Fenvato.Smartpoint
{
    using System;
    using System.Windows;
    using Fenvato.Smartpoint.Helpers;

    public class SmartpointWindowArgs : EventArgs
    {
        public new Rect NewSize;
    }
}
