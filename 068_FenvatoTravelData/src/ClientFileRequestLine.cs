namespace Fenvato.TravelData
{
    /// <summary>
    /// A single line of update information.
    /// </summary>
    public sealed class ClientFileRequestLine
    {
        /// <summary>
        /// An empty line for callers that set the properties one by one.
        /// </summary>
        public ClientFileRequestLine() { }

        /// <summary>
        /// Constructor used when updating file data.
        /// </summary>
        /// <param name="lineNumber">The client file's line number to write the information to.</param>
        /// <param name="moveIndictor">Used only in AVAIL line 3.</param>
        /// <param name="text">The free form text sent to the client file.</param>
        /// <param name="dataType">Indicates the type of line that this is.</param>
        /// <param name="clientIndicator">Used with the TypeOfData enum to indicate if this line is client or sytem generated.</param>
        /// <param name="secondaryIndicator">Used with the TypeOfData enum to indicate if this line is client or sytem generated.</param>
        /// <param name="tertiaryIndicator">Used with the TypeOfData enum to indicate if this line is client or sytem generated.</param>
        public ClientFileRequestLine(int lineNumber, string moveIndictor, string text, int dataType,
            string clientIndicator, string secondaryIndicator, string tertiaryIndicator)
        {
            LineNumber = lineNumber;
            MoveIndicator = moveIndictor;
            Text = text;
            DataType = dataType;
            ClientIndicator = clientIndicator;
            SecondaryIndicator = secondaryIndicator;
            TertiaryIndicator = tertiaryIndicator;
        }

        /// <summary>
        /// The Client File's Line number to write the information to.
        /// </summary>
        public int LineNumber { get; set; }

        /// <summary>
        /// This update is used only in AVAIL line 3.
        /// </summary>
        public string MoveIndicator { get; set; }

        /// <summary>
        /// The free form text sent to the client file.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Indicates the type of client file line that this is.
        /// </summary>
        public int DataType { get; set; }

        /// <summary>
        /// Used with the TypeOfData enum to indicate if this line is client or sytem generated.
        /// </summary>
        public string ClientIndicator { get; set; }

        /// <summary>
        /// Used with the TypeOfData enum to indicate if this line is client or sytem generated.
        /// </summary>       
        public string SecondaryIndicator { get; set; }

        /// <summary>
        /// Used with the TypeOfData enum to indicate if this line is client or sytem generated.
        /// </summary>
        public string TertiaryIndicator { get; set; }
    }
}
