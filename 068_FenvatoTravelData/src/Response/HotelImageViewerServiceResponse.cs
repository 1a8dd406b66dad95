/*
 * Carries one HotelImageInfo value as a plain settable property, with no validation or behavior.
 */
using System.Xml.Serialization;
using Fenvato.TravelData.Request;

namespace Fenvato.TravelData.Response
{
    public class HotelImageViewerServiceResponse
    {
        public HotelImageInfo ImageInfo
        {
            get;
            set;
        }
    }
}
