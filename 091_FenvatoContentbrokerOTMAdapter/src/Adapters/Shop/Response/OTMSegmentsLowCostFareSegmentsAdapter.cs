/*
 * Converts OTM segment reference lists into the response's Routings, building one inner list of
 * AirSegment per reference list in input order, even when a list holds no segments. Each reference
 * list is handled in two passes. The first maps every Segment item to an AirSegment from its
 * flight sub-group, departure, arrival and extension-point XML. The second runs once that list has
 * been added to routings and resolves connecting-segment ids through GetAirSegmentFromRoutings.
 * Because lookups search only the routings built so far, a connection to a segment in a later
 * reference list is left null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Fenvato.Contentbroker.OTM.Adapter.Adapters.Extensions;
using Fenvato.Contentbroker.OTM.Adapter.Models.OTM;
using Fenvato.TravelData;
using Flight = Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Flight;
using Segment = Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Segment;


namespace Fenvato.Contentbroker.OTM.Adapter.Adapters.Shop.Response
{
    internal class OTMSegmentsLowCostFareSegmentsAdapter
    {
        internal static void PerformConversion(ReferenceList_Segment[] OTMReferenceList_Segments, ref LowCostFareResponse response)
        {
            var routings = new Collection<List<AirSegment>>();

            // A null or empty input still replaces Routings with an empty read-only collection at
            // the end.
            if (OTMReferenceList_Segments is not null && OTMReferenceList_Segments.Any())
            {
                foreach (var OTMReferenceList_Segment in OTMReferenceList_Segments)
                {
                    var segmentlist = new List<AirSegment>();
                    if (OTMReferenceList_Segment.Items is not null
                       && OTMReferenceList_Segment.Items.OfType<Segment>().Any())
                    {
                        foreach (var OTMsegment in OTMReferenceList_Segment.Items.OfType<Segment>())
                        {
                            string flightNumber = string.Empty;
                            int flightNumVal = 0;
                            XmlElement[] extensionPoints;
                            Flight? flightSubGrp = (OTMsegment.Item as Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Transport_Flight)?.FlightSubGrp;

                            AirVendor? carrier = null, operatedBy = null;
                            AirEquipment? equipmentType = null;
                            string? flightDetailsRefKey = null;
                            flightNumber = flightSubGrp?.number;

                            if (!string.IsNullOrEmpty(flightNumber))
                            {
                                // Non-numeric flight numbers are kept only as text. For "0123",
                                // FlightNumber becomes 123. For "9C" the parse fails, flightNumVal
                                // stays 0, and only TrainNumber carries the raw string.
                                Int32.TryParse(flightNumber, out flightNumVal);
                            }

                            extensionPoints = flightSubGrp?.ExtensionPoint_Summary?.Any;


                            // Carrier, operating carrier and equipment are read from the
                            // sub-group's extension XML, but only when the matching sub-group
                            // attribute is non-empty; the attribute text itself is never used.
                            if (extensionPoints is not null && extensionPoints.Any())
                            {
                                if (!string.IsNullOrEmpty(flightSubGrp?.carrier))
                                {
                                    carrier = extensionPoints.XmlExtensionPointXElement("Carrier").XElementAirVendor();
                                }
                                if (!string.IsNullOrEmpty(flightSubGrp?.operatingCarrier))
                                {
                                    operatedBy = extensionPoints.XmlExtensionPointXElement("OperatedBy").XElementAirVendor();
                                }

                                if (!string.IsNullOrEmpty(flightSubGrp?.equipment))
                                {
                                    equipmentType = XElementAirEquipment(extensionPoints.XmlExtensionPointXElement("EquipmentType"));
                                }

                                flightDetailsRefKey = extensionPoints.XmlExtensionPointXElement("FlightDetailsRefKey")?.GetValue();
                            }

                            IataLocation? origin = DepartureArrivalIataLocation(OTMsegment.Departure);
                            IataLocation? destination = DepartureArrivalIataLocation(OTMsegment.Arrival);
                            // Departure time comes from a StartDateTime extension and arrival time
                            // from EndDateTime, not from fields of the departure and arrival
                            // objects.
                            DateTime departureDateTime = (OTMsegment.Departure?.ExtensionPoint?.Any).XmlExtensionPointDateTime("StartDateTime");
                            DateTime arrivalDateTime = (OTMsegment.Arrival?.ExtensionPoint?.Any).XmlExtensionPointDateTime("EndDateTime");

                            // Both spans use the invariant "c" format, such as "02:30:00" or
                            // "1.02:30:00". A missing or unparsable value leaves TimeSpan.Zero,
                            // because the TryParseExact results are ignored.
                            TimeSpan.TryParseExact(OTMsegment.duration, "c", null, out TimeSpan duration);
                            TimeSpan.TryParseExact((OTMsegment.ExtensionPoint_Summary?.Any).XmlExtensionPointXElement("JourneyTime")?.Value, "c", null, out TimeSpan journeyTime);

                            string fareBasis = null;
                            string dataSource = null;
                            string group = null;
                            string providerCode = null;

                            // The variable is reused here for the segment-level summary, which
                            // also supplied JourneyTime above. These four values stay null when
                            // that summary is absent.
                            extensionPoints = OTMsegment.ExtensionPoint_Summary?.Any;
                            if (extensionPoints is not null && extensionPoints.Any())
                            {
                                dataSource = extensionPoints.XmlExtensionPointXElement("DataSource")?.GetValue();
                                fareBasis = extensionPoints.XmlExtensionPointXElement("FareBasis")?.GetValue();
                                group = extensionPoints.XmlExtensionPointXElement("Group")?.GetValue();
                                providerCode = extensionPoints.XmlExtensionPointXElement("ProviderCode")?.GetValue();
                            }

                            // Id must parse as a GUID, or the Guid constructor throws and the
                            // whole conversion stops. NumberOfSeats is 1 only when ancillaryInd is
                            // set, otherwise 0.
                            var airSegment = new AirSegment
                            {
                                Id = new Guid(OTMsegment.id),
                                Key = OTMsegment.@ref,
                                FactoryProviderCode = OTMsegment.Identifier?.Value,
                                NumberOfSeats = OTMsegment.ancillaryInd ? 1 : 0,
                                FlightNumber = flightNumVal,
                                TrainNumber = flightNumber,
                                Carrier = carrier,
                                OperatedBy = operatedBy,
                                EquipmentType = equipmentType,
                                Origin = origin,
                                OriginTerminal = OTMsegment.Departure?.terminal,
                                Destination = destination,
                                DestinationTerminal = OTMsegment.Arrival?.terminal,
                                StartDateTime = departureDateTime,
                                EndDateTime = arrivalDateTime,
                                Duration = duration,
                                JourneyTime = journeyTime,
                                FareBasis = fareBasis,
                                DataSource = dataSource,
                                FlightDetailsRefKey = flightDetailsRefKey,
                                Group = group,
                                ProviderCode = providerCode
                            };
                            segmentlist.Add(airSegment);
                        }
                    }

                    // The list is added before linking so that the second pass can find this
                    // list's segments by id.
                    routings.Add(segmentlist);

                    // In this second pass over the same items, passing refSegment as true makes
                    // lookups return the stored instances rather than clones, so the connections
                    // set here are visible through Routings.
                    foreach (var OTMsegment in OTMReferenceList_Segment.Items?.OfType<Segment>() ?? Enumerable.Empty<Segment>())
                    {
                        var refSegment = new Segment_ID { id = OTMsegment.id };
                        // A Segment_ID that carries only an id takes the id branch of the lookup.
                        // The segment was added in the first pass, so it is found here.
                        AirSegment currentsegment = GetAirSegmentFromRoutings(routings, refSegment, true);

                        var extensionPoints = OTMsegment.ExtensionPoint_Summary?.Any;
                        if (extensionPoints is not null && extensionPoints.Any())
                        {
                            refSegment = new Segment_ID
                            {
                                id = extensionPoints.XmlExtensionPointXElement("ConnectingFromSegment")?.GetValue()
                            };

                            // A missing ConnectingFromSegment element leaves the id null and the
                            // link untouched. An id that is not yet in routings makes the lookup
                            // return null.
                            if (refSegment.id is not null)
                            {
                                currentsegment.ConnectingFromSegment = GetAirSegmentFromRoutings(routings, refSegment, true);
                            }

                            refSegment = new Segment_ID
                            {
                                id = extensionPoints.XmlExtensionPointXElement("ConnectingToSegment")?.GetValue()
                            };

                            if (refSegment.id is not null)
                            {
                                currentsegment.ConnectingToSegment = GetAirSegmentFromRoutings(routings, refSegment, true);
                            }
                        }
                    }
                }
            }

            response.Routings = new ReadOnlyCollection<List<AirSegment>>(routings);
        }

        /// <summary>
        /// Finds a segment either by Guid id or by Key. A ref that is empty or has no '|' selects
        /// the id search, so "A|B" searches keys and "ABC" searches ids. With refSegment true, the
        /// stored instance or null is returned. Otherwise the caller gets a clone whose key has
        /// passed through GetSegmentKeyFromUK, or a newly built segment when none matches, so
        /// callers can change it without altering Routings.
        /// </summary>
        internal static AirSegment GetAirSegmentFromRoutings(IReadOnlyCollection<List<AirSegment>> routings, Segment_ID segment_ID, bool refSegment = false)
        {
            AirSegment? airSegment = null;

            if (string.IsNullOrEmpty(segment_ID.@ref) || !segment_ID.@ref.Contains("|"))
            {
                var id = new Guid(segment_ID.id);
                // The first inner list that contains the id wins, then the first matching segment
                // within it, so duplicate ids resolve to the earliest segment.
                if (routings.Any(r => r.Exists(s => s.Id == id)))
                {
                    airSegment = routings.First(r => r.Exists(s => s.Id == id)).First(s => s.Id == id);
                    if (!refSegment)
                    {
                        airSegment = (AirSegment)airSegment.Clone();
                        airSegment.Key = airSegment.Key.GetSegmentKeyFromUK();
                    }
                }
                else if (!refSegment)
                {
                    // When the id is not found outside reference mode, the result is a segment
                    // with only Id set.
                    airSegment = new AirSegment()
                    {
                        Id = new Guid(segment_ID.id)
                    };
                }
            }
            else
            {
                // Keys are compared with the whole ref string, including the '|'.
                if (routings.Any(r => r.Exists(s => s.Key == segment_ID.@ref)))
                {
                    airSegment = routings.First(r => r.Exists(s => s.Key == segment_ID.@ref)).First(s => s.Key == segment_ID.@ref);
                    if (!refSegment)
                    {
                        airSegment = (AirSegment)airSegment.Clone();
                        // The clone takes the requested id instead of the stored one, so one
                        // stored segment can be returned under several ids.
                        airSegment.Id = new Guid(segment_ID.id);
                        airSegment.Key = airSegment.Key.GetSegmentKeyFromUK();
                    }
                }
                else if (!refSegment)
                {
                    airSegment = segment_ID.GetAirSegmentfromSegment_ID();
                }
            }

            return airSegment;
        }

        /// <summary>
        /// Uses the first child of the first extension-point element as the location XML. When any
        /// piece is missing, it falls back to an empty IataLocation element, so
        /// XElementIataLocation always receives an element together with the location field.
        /// </summary>
        private static IataLocation? DepartureArrivalIataLocation(DepartureArrival departureArrival)
        {
            XElement xIataLocation = departureArrival?.ExtensionPoint?.Any != null
                && departureArrival.ExtensionPoint.Any.Any()
                && !string.IsNullOrEmpty(departureArrival.ExtensionPoint.Any[0]?.FirstChild?.OuterXml) ?
                XElement.Parse(departureArrival.ExtensionPoint?.Any[0].FirstChild.OuterXml) : new XElement("IataLocation");

            return xIataLocation.XElementIataLocation(departureArrival.location);
        }

        private static AirEquipment XElementAirEquipment(XElement xAirEquipment)
        {
            // ChangeOfPlane is false unless the attribute parses as a boolean, case-insensitively.
            // Code may be passed to the constructor as null when the attribute is missing.
            bool.TryParse(xAirEquipment.Attribute("ChangeOfPlane")?.Value, out bool changeOfPlane);

            AirEquipment airEquipment = new AirEquipment(xAirEquipment.Attribute("Code")?.Value)
            {
                ChangeOfPlane = changeOfPlane
            };

            // Name is assigned only when the attribute is non-empty, which leaves the
            // constructor's value in place otherwise.
            if (!string.IsNullOrEmpty(xAirEquipment.Attribute("Name")?.Value))
            {
                airEquipment.Name = xAirEquipment.Attribute("Name")?.Value;
            }

            return airEquipment;
        }
    }
}
