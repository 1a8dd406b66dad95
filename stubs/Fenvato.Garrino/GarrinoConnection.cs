// Stand-in for the partner's Garrino connection library (the CREA terminal API), which is not
// part of this repository. It holds no host connection: a terminal entry and a structured (DIR)
// request both get an empty answer, which the callers read as "no answer from the host".
using System;

namespace Fenvato.Garrino
{
    /// <summary>Whether the CREA terminal is locked by a transaction.</summary>
    public enum CreaLockStatus
    {
        Unlocked,
        Locked
    }

    /// <summary>Whether the CREA terminal is connected.</summary>
    public enum CreaConnectionStatus
    {
        Disconnected,
        Connected
    }

    /// <summary>A host message to show in the terminal.</summary>
    public class ResponseEventArgs : EventArgs
    {
        public ResponseEventArgs(string responseText, bool addMessageInTerminal)
        {
            ResponseText = responseText;
            AddMessageInTerminal = addMessageInTerminal;
        }

        public string ResponseText { get; private set; }

        public bool AddMessageInTerminal { get; private set; }
    }

    /// <summary>The one connection of the process to the Garrino host.</summary>
    public sealed class GarrinoConnection
    {
        private static readonly GarrinoConnection instance = new GarrinoConnection();
        private readonly object sync = new object();

        private GarrinoConnection()
        {
        }

        public static GarrinoConnection Instance
        {
            get { return instance; }
        }

        /// <summary>Raised with each host message to show in the terminal.</summary>
        public event EventHandler<ResponseEventArgs> OnDisplayFujitsuResponseMessage;

        public bool TransactionInProgress { get; private set; }

        public CreaLockStatus CREALockStatus
        {
            get { return TransactionInProgress ? CreaLockStatus.Locked : CreaLockStatus.Unlocked; }
        }

        public CreaConnectionStatus CREAConnectionStatus { get; private set; }

        public void Connect()
        {
            CREAConnectionStatus = CreaConnectionStatus.Connected;
        }

        public void Disconnect()
        {
            CREAConnectionStatus = CreaConnectionStatus.Disconnected;
        }

        /// <summary>
        /// Sends a terminal entry or, with <paramref name="isStructuredData"/>, a DIR request;
        /// with no host behind it, either is answered with nothing.
        /// </summary>
        /// <exception cref="InvalidOperationException">The connection is not connected.</exception>
        public string Send(string request, bool isStructuredData)
        {
            if (CREAConnectionStatus != CreaConnectionStatus.Connected)
            {
                throw new InvalidOperationException("The Garrino connection is not connected.");
            }

            lock (sync)
            {
                TransactionInProgress = true;
                try
                {
                    return string.Empty;
                }
                finally
                {
                    TransactionInProgress = false;
                }
            }
        }
    }
}
