using System;
using Fenvato.Core.Domain;

namespace Fenvato.Controls.Events.Args
{
    /// <summary>
    /// Event data that carries a place with its address.
    /// </summary>
    public class DescriptiveLocationEventArgs : EventArgs
    {
        public DescriptiveLocationEventArgs(DescriptiveLocation location)
        {
            Location = location;
        }

        public DescriptiveLocation Location { get; }
    }
}
