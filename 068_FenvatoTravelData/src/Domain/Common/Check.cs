namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// This element has been extended. It now provides additional 
    /// information that is key to using an electronic check payment, 
    /// which is a relatively new payment technique.
    /// </summary>
    public class Check
    {
        /// <summary>
        /// Gets or sets AccountNumber
        /// </summary>
        public string AccountNumber { get; internal set; }

        /// <summary>
        /// Gets or sets CheckNumber
        /// </summary>
        public int? CheckNumber { get; internal set; }

        /// <summary>
        /// Gets or sets MagneticInkCharacterReaderNumber
        /// </summary>
        public string MagneticInkCharacterReaderNumber { get; internal set; }

        /// <summary>
        /// Gets or sets RoutingNumber
        /// </summary>
        public string RoutingNumber { get; internal set; }
    }
}
