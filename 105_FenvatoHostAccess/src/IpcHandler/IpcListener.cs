/*
 * Defines two data types for IPC handling: LcnTarget pairs a target type with its raw value bytes,
 * and IpcRegisteredEventArgs carries the gtids for which connections should be created.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using Fenvato.HostAccess.Helpers;

namespace Fenvato.HostAccess.IpcHandler
{
    /// <summary>
    /// Class to hold an Lcn Target
    /// </summary>
    class LcnTarget
    {
        /// <summary>
        /// Default contructor to initialize the Lcn Target
        /// </summary>
        public LcnTarget()
        {
        }

        /// <summary>
        /// Target Type
        /// </summary>
        internal LcnTargetType type { get; set; }

        /// <summary>
        /// Target Value
        /// </summary>
        internal byte[] value { get; set; }
    }

    /// <summary>
    /// IpcRegisteredEventArgs holds the gtids for which connections need to be created
    /// </summary>
    class IpcRegisteredEventArgs : EventArgs
    {
        /// <summary>
        /// IPC Registered Event Args constructor...
        /// </summary>
        /// <param name="Gtids">Gtids to copy</param>
        internal IpcRegisteredEventArgs(string[] Gtids) 
        {
            // Copies the caller's array, so later changes to it do not show up in Gtids; a null
            // argument throws here.
            this.gtids = new string[Gtids.Length];
            Gtids.CopyTo(this.gtids, 0);
        }

        /// <summary>
        /// Gets the IPC Registered Gtids
        /// </summary>
        internal string[] Gtids { get { return gtids; } }

        /// <summary>
        /// Local varibale
        /// </summary>
        readonly string[] gtids;  
    }

}
