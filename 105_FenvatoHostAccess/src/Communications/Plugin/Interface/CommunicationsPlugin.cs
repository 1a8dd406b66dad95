using System;
using System.Collections.Generic;

namespace Fenvato.HostAccess.Communications.Plugin.Interface
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    sealed class CommunicationsPluginAttribute : Attribute
    {
    }

    class DataEventArgs : EventArgs
    {
        private readonly byte[] data;

        /// <param name="Data">The data received from the host over the transport</param>
        internal DataEventArgs(byte[] Data)
        {
            // Copies the caller's buffer, so later writes to it do not alter this event. A null
            // Data throws at Data.Length.
            this.data = new byte[Data.Length];
            Data.CopyTo(this.data, 0);
        }

        /// <summary>
        /// The data received from the host over the transport
        /// </summary>
        internal byte[] Data
        {
            get
            {
                return this.data;
            }
        }

    }
}
