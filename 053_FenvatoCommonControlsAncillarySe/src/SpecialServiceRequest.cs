namespace Fenvato.Common.Controls.AncillaryServices
{
    /// <summary>
    /// Represents ssr code associated with a segment column
    /// </summary>
    public class SpecialServiceRequest : DataModelBase
    {
        /// <summary>
        /// Gets or sets the ssr code for the associated ancillary
        /// </summary>
        public string SsrCode { get; set; }
        /// <summary>
        /// Gets or sets the additional info
        /// </summary>
        public string Notes { get; set; }

        /// <summary>
        /// Constructs a <see cref="SpecialServiceRequest"/> object
        /// </summary>
        /// <param name="notes">The notes associated with all segments</param>
        public SpecialServiceRequest(string notes)
        {
            // Leaves SsrCode null; this form carries notes only.
            Notes = notes;
        }

        /// <summary>
        /// Constructs a <see cref="SpecialServiceRequest"/> object
        /// </summary>
        /// <param name="ssrCode">The ssr code</param>
        /// <param name="notes">The notes</param>
        public SpecialServiceRequest(string ssrCode, string notes)
        {
            SsrCode = ssrCode;
            Notes = notes;
        }
    }
}
