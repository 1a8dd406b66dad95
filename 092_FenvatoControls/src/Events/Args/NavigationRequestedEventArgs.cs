using System;

namespace Fenvato.Controls.Events.Args
{
    /// <summary>
    /// Event data that carries the address a browser view is to load.
    /// </summary>
    public class NavigationRequestedEventArgs : EventArgs
    {
        public NavigationRequestedEventArgs(Uri uri)
        {
            Uri = uri;
        }

        public Uri Uri { get; }
    }
}
