using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Fenvato.TravelData
{
	/// <summary>
	/// The response of a Client File List request
	/// </summary>
	public sealed class ClientFileListResponse
	{
        /// <summary>
        /// Default Constructor
        /// </summary>
        public ClientFileListResponse()
        {
            // Both lists start empty, so the read-only views below are never null.
            ClientFileNamesList = new List<string>();
            ErrorsList = new List<string>();
        }

        /// <summary>
        /// The list of client files.
        /// </summary>
        public ReadOnlyCollection<string> ClientFileNames
        {
            // A new read-only wrapper is made on each read. It shows the live list, so later
            // internal additions appear through it.
            get { return ClientFileNamesList.AsReadOnly(); }
        }

		/// <summary>
		/// A list of errors.
		/// </summary>
        public ReadOnlyCollection<string> Errors
		{
            get { return ErrorsList.AsReadOnly(); }
		}

        internal List<string> ClientFileNamesList { get; set; }
        internal List<string> ErrorsList { get; set; }
	}
}
