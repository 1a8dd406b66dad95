using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Fenvato.TravelData {
    /// <summary>
    /// Represents a client file attached to the terminal.
    /// </summary>
    public sealed class ClientFile {
        /// <summary>
        /// Initializes a new instance of the ClientFile class.
        /// </summary>
        internal ClientFile() {
            // The list is created here so Lines never has to handle a null backing list, even for
            // a file with no lines.
            LineList = new List<ClientFileLine>();
        }

        /// <summary>
        /// Gets the type of the client file.
        /// </summary>
        public ClientFileType FileType { get; internal set; }

        /// <summary>
        /// Gets the agency title.
        /// </summary>
        public string AgencyTitle { get; internal set; }

        /// <summary>
        /// Gets the business title.
        /// </summary>
        public string BusinessTitle { get; internal set; }

        /// <summary>
        /// Gets the personal title.
        /// </summary>
        public string PersonalTitle { get; internal set; }

        /// <summary>
        /// Gets the date on which the client file was created.
        /// </summary>
        public DateTime CreationDate { get; internal set; }

        /// <summary>
        /// Gets a collection of client file lines.
        /// </summary>
        public ReadOnlyCollection<ClientFileLine> Lines { get { return this.LineList.AsReadOnly(); } }

        /// <summary>
        /// This is a raw string, unlike the typed TravelScreenPreferences on HotelResponse.
        /// </summary>
        public string TravelScreenPreferences { get; internal set; }

        /// <summary>
        /// Parsers fill this list; callers only see the read-only wrapper returned by Lines.
        /// </summary>
        internal List<ClientFileLine> LineList { get; set; }
    }
}
