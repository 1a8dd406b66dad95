/*
 * Carries the outcome of an air booking: the confirmation summary, the reservation response and
 * updated request as LINQ to XML elements, and three locator strings.
 */
using System.Xml.Linq;

namespace Fenvato.ContentBrokerProxy.Models
{
    public class AirBookConfirmationModel
    {
        public ConfirmModel ConfirmModel { get; set; }
        public XElement ReservationResponse { get; set; }
        public XElement UpdatedRequest { get; set; }
        public string ReservationLocator { get; set; }
        public string VendorLocator { get; set; }
        public string ProviderLocator { get; set; }
    }
}
