namespace Fenvato.TravelData.Request
{
    /// <summary>
    /// This class encapsulates a request to the Hotel Image Viewer Service that provies a list of Images to a property.
    /// </summary>
    public class HotelImageViewerServiceRequest
    {
        /// <summary>
        /// Hotel code for the property to receive Images and Image META Data.
        /// </summary>
        public string PropertyID { get; set; }

        /// <summary>
        /// The GDS making the request.
        /// </summary>
        public Fenvato.TravelData.Gds CurrentGDS { get; set; }

        /// <summary>
        /// This is a plain string with no parsing here, so its format is whatever the consumer of
        /// the request expects.
        /// </summary>
        public string ExcludeImageVendors { get; set; }
    }
}
