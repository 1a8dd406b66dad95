namespace Fenvato.Common.Controls.AncillaryServices
{
    /// <summary>
    /// Represents the column/segment type
    /// </summary>
    public enum SegmentColumnType
    {
        /// <summary>
        /// Represents a segment that doesn't have ancillary service attached.
        /// </summary>
        NonApplicable,

        /// <summary>
        /// Represents a segment that has ancillary service attached.
        /// </summary>
        Applicable,

        /// <summary>
        /// Represents a segment that corresponds to an airline-controlled service.
        /// </summary>
        ACH,

        /// <summary>
        /// Represents a segment that has ancillary service attached and is priced.
        /// </summary>
        Priced,

        /// <summary>
        /// Represents a segment shared by multiple arrangers, user can only view it, but not make changes on it.
        /// </summary>
        ViewOnly,

        /// <summary>
        /// Represents a segment that hasn't been confirmed either in "Validation" or "Commercial 
        /// Segment Continuity" Rules.
        /// </summary>
        Unconfirmed,

        /// <summary>
        /// Represents a segment the ancillary can't be applicable on due to security concerns.
        /// </summary>
        Blocked
    }
}
