/*
 * Builds a timetable summary for an air segment by sending native AirAvailability
 * SpecificTimeTable requests through the current session's communication factory and parsing each
 * AirAvail reply. A first request covers the whole segment. When the segment has legs, one more
 * request per leg follows, and each reply with entries overwrites the fields set before it, so the
 * last such leg decides the result. Terminals are kept only when their city code matches the
 * segment's origin or destination city, journey time is the sum over all returned entries, and
 * equipment comes from the first entry.
 */
using System;
using System.Linq;
using Fenvato.TravelData.Factory;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.TravelData;
using Fenvato.CommonLibrary.Helpers;
using System.Xml;
using Fenvato.Barcode.Generator.Plugin.Model;
namespace Fenvato.Barcode.Generator.Plugin.Helpers
{
    internal class BookingFileHelper
    {
        /// <summary>
        /// The version string goes into the request root node and defaults to "19"; the returned
        /// object starts empty and only gains fields from replies that hold entries.
        /// </summary>
        public static SegmentTimeTable GetTimeTableInformation(AirSegment airSegment, string airAvailabilityVersion = "19")
        {
            ElsavanDesktopFactory elsavanDesktopFactory;
            elsavanDesktopFactory = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory as ElsavanDesktopFactory;
            SegmentTimeTable segmentTimeTable = new SegmentTimeTable();
            XmlNode rootNode = GeneralHelper.CreateRootNode("AirAvailability", airAvailabilityVersion);
            {
                XmlNode airAvailNode = rootNode.AddNode("AirAvailMods");
                XmlNode specificTimeTableNode = airAvailNode.AddNode("SpecificTimeTable");
                // Invariant culture keeps the yyyyMMdd date in Gregorian digits whatever the
                // machine's culture is.
                specificTimeTableNode.AddNode("StartDt", airSegment.StartDateTime.ToString("yyyyMMdd", System.Globalization.DateTimeFormatInfo.InvariantInfo));
                specificTimeTableNode.AddNode("StartAirp", airSegment.Origin.Code);
                specificTimeTableNode.AddNode("EndAirp", airSegment.Destination.Code);
                specificTimeTableNode.AddNode("AirV", airSegment.Carrier.Code);
                specificTimeTableNode.AddNode("FltNum", airSegment.FlightNumber.ToString());
                // OpSuf is sent as an empty element, with no suffix value.
                specificTimeTableNode.AddNode("OpSuf");
            }

            // The reply is turned into its outer XML and reloaded into an XmlDocument so that
            // XPath and the parsing extensions can search it.
            string responseString = elsavanDesktopFactory.SendNativeXmlRequestOnSession(rootNode, null).CreateNavigator().OuterXml;
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(responseString);
            Model.AirAvailabilityResponse airAvailabilityResponse = xmlDocument.SelectSingleNode("//AirAvail").ParseAvailabilityResponse();
            // A warning set by the parser is kept; the document-level AirAvail warning is read
            // only when the parser reported none.
            if (airAvailabilityResponse.WarningMessage == WarningMessage.None)
            {
                airAvailabilityResponse.WarningMessage = xmlDocument.GetWarningMessage("AirAvail");
            }
            // The first entry must carry an origin terminal, or nothing from this reply is copied.
            if (airAvailabilityResponse.SegementTimeTableList.Count() >= 1 && airAvailabilityResponse.SegementTimeTableList.First().OriginTerminal != null)
            {
                // The first entry whose origin city matches the segment's origin city is chosen;
                // no match leaves that terminal unset.
                SegmentTimeTable originTerminal = airAvailabilityResponse.SegementTimeTableList.Where(s => s.OriginTerminal.CityCode == airSegment.Origin.CityCode).FirstOrDefault();
                SegmentTimeTable destinationTerminal = airAvailabilityResponse.SegementTimeTableList.Where(s => s.DestinationTerminal.CityCode == airSegment.Destination.CityCode).FirstOrDefault();
                // Journey times of all entries are added, so entries of 90 and 45 give 135; the
                // count check above keeps Aggregate from running on an empty list.
                var journeyDuration = airAvailabilityResponse.SegementTimeTableList.Select(s => s.JourneyTime).Aggregate((i, j) => i + j);
                if (originTerminal != null)
                {
                    // The terminal is rebuilt as a new IataLocation from its string form rather
                    // than shared.
                    segmentTimeTable.OriginTerminal = new IataLocation(originTerminal.OriginTerminal.ToString());
                }
                if (destinationTerminal != null)
                {
                    segmentTimeTable.DestinationTerminal = new IataLocation(destinationTerminal.DestinationTerminal.ToString());
                }
                segmentTimeTable.JourneyTime = journeyDuration;
                segmentTimeTable.EquipmentType = airAvailabilityResponse.SegementTimeTableList.First().EquipmentType;
            }
            if (airSegment.Legs != null)
            {
                //code for multicity leg
                foreach (var leg in airSegment.Legs)
                {
                    // Each leg gets a fresh root node, while the same XmlDocument is reused
                    // because LoadXml replaces its whole content.
                    rootNode = GeneralHelper.CreateRootNode("AirAvailability", airAvailabilityVersion);
                    XmlNode airAvailNode = rootNode.AddNode("AirAvailMods");
                    XmlNode specificTimeTableNode = airAvailNode.AddNode("SpecificTimeTable");
                    specificTimeTableNode.AddNode("StartDt", leg.DepartureDate.ToString("yyyyMMdd", System.Globalization.DateTimeFormatInfo.InvariantInfo));
                    specificTimeTableNode.AddNode("StartAirp", leg.Origin.Code);
                    specificTimeTableNode.AddNode("EndAirp", leg.Destination.Code);
                    // Date and airports come from the leg, but carrier and flight number come from
                    // the parent segment.
                    specificTimeTableNode.AddNode("AirV", airSegment.Carrier.Code);
                    specificTimeTableNode.AddNode("FltNum", airSegment.FlightNumber.ToString());
                    specificTimeTableNode.AddNode("OpSuf");

                    responseString = elsavanDesktopFactory.SendNativeXmlRequestOnSession(rootNode, null).CreateNavigator().OuterXml;
                    xmlDocument.LoadXml(responseString);
                    airAvailabilityResponse = xmlDocument.SelectSingleNode("//AirAvail").ParseAvailabilityResponse();
                    if (airAvailabilityResponse.WarningMessage == WarningMessage.None)
                    {
                        airAvailabilityResponse.WarningMessage = xmlDocument.GetWarningMessage("AirAvail");
                    }
                    if (airAvailabilityResponse.SegementTimeTableList.Count() >= 1)
                    {
                        // SingleOrDefault throws InvalidOperationException when more than one
                        // entry matches, and matching still uses the segment's cities, not the
                        // leg's.
                        SegmentTimeTable originTerminal = airAvailabilityResponse.SegementTimeTableList.Where(s => s.OriginTerminal.CityCode == airSegment.Origin.CityCode).SingleOrDefault();
                        SegmentTimeTable destinationTerminal = airAvailabilityResponse.SegementTimeTableList.Where(s => s.DestinationTerminal.CityCode == airSegment.Destination.CityCode).SingleOrDefault();
                        var journeyDuration = airAvailabilityResponse.SegementTimeTableList.Select(s => s.JourneyTime).Aggregate((i, j) => i + j);
                        if (originTerminal != null)
                        {
                            // Here the parsed terminal object is assigned directly instead of
                            // being rebuilt from a string.
                            segmentTimeTable.OriginTerminal = originTerminal.OriginTerminal;
                        }
                        if (destinationTerminal != null)
                        {
                            segmentTimeTable.DestinationTerminal = destinationTerminal.DestinationTerminal;
                        }
                        segmentTimeTable.JourneyTime = journeyDuration;
                        // Equipment is taken from the reply's Segments list, not from the
                        // timetable entries used above.
                        segmentTimeTable.EquipmentType = airAvailabilityResponse.Segments.First().EquipmentType;
                    }
                }
            }
            // If no reply held entries, the object comes back with its default field values.
            return segmentTimeTable;
        }
    }
}
