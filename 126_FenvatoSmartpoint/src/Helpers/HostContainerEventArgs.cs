/*
 * Event data type that carries nothing beyond what EventArgs provides.
 */
using System;

namespace Fenvato.Smartpoint.Helpers
{
    public class HostContainerEventArgs : EventArgs
    {
        public HostContainerEventArgs()
        {}
    }
}
