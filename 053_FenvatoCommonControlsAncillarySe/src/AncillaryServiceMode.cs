namespace Fenvato.Common.Controls.AncillaryServices
{
    /// <summary>
    /// Represents the different modes of ancillary services
    /// </summary>
    public enum AncillaryServiceMode
    {
        /// <summary>
        /// Launches AS control to allow the user browse and select services
        /// </summary>
        Shop,

        /// <summary>
        /// Launches AS control in Review Mode - Launches the AS control to review the changes made after shopping. 
        /// User cannot make any changes after review. 
        /// </summary>
        Review,

        /// <summary>
        /// Legacy code, should not be used
        /// </summary>
        ShopWithReview,
        
        /// <summary>
        /// Launches AS Overview Screen - Launches the Ancillary Service Overview screen.
        /// User can only view any existing services associated earlier with the passenger and the segment.
        /// This view would display list of all segments and services (confirmed / purchased / optional services) associated with them.
        /// </summary>
        Overview
    }
}
