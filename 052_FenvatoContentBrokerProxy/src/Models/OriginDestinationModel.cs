/*
 * An origin and destination with the segments between them; the list starts null.
 */
using System.Collections.Generic;

namespace Fenvato.ContentBrokerProxy.Models
{
    public class OriginDestinationModel
    {
        public string Origin { get; set; }
        public string Destination { get; set; }
        public List<SegmentModel> Segments { get; set; }
    }
}
