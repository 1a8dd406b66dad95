namespace Fenvato.TravelData {
    /// <summary>
    /// Represents a client file line.
    /// </summary>
    public sealed class ClientFileLine {
        /// <summary>
        /// Initializes a new instance of the ClientFileLine class.
        /// </summary>
        internal ClientFileLine() {
        }

        /// <summary>
        /// Gets the line number.
        /// </summary>
        public int LineNumber { get; internal set; }

        /// <summary>
        /// Gets the move indicator.
        /// </summary>
        public ClientFileMoveIndicator MoveIndicator { get; internal set; }

        /// <summary>
        /// Gets the secondary indicator.
        /// </summary>
        public string SecondaryIndicator { get; internal set; }

        /// <summary>
        /// Gets the text of the client file line.
        /// </summary>
        public string Text { get; internal set; }

        /// <summary>
        /// Gets the data type.
        /// </summary>
        public int DataType { get; internal set; }

        /// <summary>
        /// Gets the client indicator.
        /// </summary>
        public string ClientIndicator { get; internal set; }
    }
}
