/*
 * Converts low-cost fare routings, each a list of air segments, into OTM segment reference lists,
 * one per routing in the same order, and appends them to the offers' Items1. Each segment becomes
 * an OTM Segment with flight, departure and arrival data. Source fields with no OTM slot are kept
 * in XML extension points built with XElement and passed through GetXmlElement.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Fenvato.Contentbroker.OTM.Adapter.Adapters.Extensions;
using Fenvato.Contentbroker.OTM.Adapter.Models.OTM;
using Fenvato.TravelData;
using Fenvato.TravelData.ContentBroker.Extensions;
using Segment = Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Segment;

namespace Fenvato.Contentbroker.OTM.Adapter.Adapters.Shop.Response
{
	internal class LowCostFareSegmentsOTMSegmentsAdapter
	{
		internal static void PerformConversion(System.Collections.ObjectModel.ReadOnlyCollection<List<AirSegment>> routings, ref Offers offers)
		{
			var sourceSchedules = new List<ReferenceList_Segment>();
			foreach (var routing in routings)
			{
				var sourceSchedule = new ReferenceList_Segment();

				var segments = new List<Segment>();

				foreach (var segment in routing)
				{
					// Segment-level extras; a null connecting segment gives an empty
					// ConnectingFromSegment or ConnectingToSegment element rather than leaving it
					// out.
					var segmentExtension = new XElement("Any");
					segmentExtension.Add(new XElement("ConnectingFromSegment", ((Fenvato.TravelData.Segment)segment.ConnectingFromSegment)?.Id));
					segmentExtension.Add(new XElement("ConnectingToSegment", ((Fenvato.TravelData.Segment)segment.ConnectingToSegment)?.Id));
					segmentExtension.Add(new XElement("DataSource", ((Fenvato.TravelData.Segment)segment).DataSource));
					segmentExtension.Add(new XElement("FareBasis", segment.FareBasis));
					segmentExtension.Add(new XElement("Group", segment.Group));
					// The "c" format gives the constant TimeSpan form, so 2 hours 30 minutes
					// becomes "02:30:00" and 1 day 3 hours becomes "1.03:00:00".
					segmentExtension.Add(new XElement("JourneyTime", segment.JourneyTime.ToString("c")));
					segmentExtension.Add(new XElement("ProviderCode", segment.ProviderCode));
					
					// ancillaryInd is true only when NumberOfSeats is above zero, and
					// ancillaryIndSpecified is set so the flag counts as present even when false.
					var otmSegment = new Segment()
					{
						id = ((Fenvato.TravelData.Segment)segment).Id.ToString(),
						@ref = segment.GetSegmentUK(),
						Identifier = new Identifier() { Value = segment.FactoryProviderCode },
						ancillaryInd = segment.NumberOfSeats > 0,
						ancillaryIndSpecified = true,
						duration = segment.Duration.ToString("c"),
						ExtensionPoint_Summary = new ExtensionPoint()
						{
							Any = new System.Xml.XmlElement[] { segmentExtension.GetXmlElement() }
						}
					};

					var otmSegmentExtension = new XElement("Any");
					otmSegmentExtension.Add(segment.Carrier.AirVendorXElement("Carrier"));
					otmSegmentExtension.Add(segment.OperatedBy.AirVendorXElement("OperatedBy"));
					otmSegmentExtension.Add(AirEquipmentXElement(segment.EquipmentType, "EquipmentType"));
					otmSegmentExtension.Add(new XElement("FlightDetailsRefKey", segment.FlightDetailsRefKey));

					// A flight number of zero marks a segment without one, and the train number is
					// used instead; otherwise the integer is written as text, so 1234 becomes
					// "1234".
					otmSegment.Item = new Transport_Flight()
					{
						FlightSubGrp = new Flight()
						{
							number = segment.FlightNumber.Equals(default(int)) ? segment.TrainNumber : segment.FlightNumber.ToString(),
							carrier = segment.Carrier?.Code,
							operatingCarrier = segment.OperatedBy?.Code,
							equipment = segment.EquipmentType?.Code,
							ExtensionPoint_Summary = new ExtensionPoint()
							{
								Any = new System.Xml.XmlElement[] { otmSegmentExtension.GetXmlElement() }
							}
						}
					};

					var otmDepartureExtension = new XElement("Any");
					otmDepartureExtension.Add(segment.Origin.IataLocationXelement("Origin"));
					// The "s" format writes the sortable yyyy-MM-ddTHH:mm:ss form with no offset.
					otmDepartureExtension.Add(new XElement("StartDateTime", ((Fenvato.TravelData.Segment)segment).StartDateTime.ToString("s")));

					// Rebuilding from Ticks keeps the clock reading and only marks it as UTC; no
					// time zone conversion happens, so date and time carry the source value as is.
					var startDatetime = new System.DateTime(((Fenvato.TravelData.Segment)segment).StartDateTime.Ticks, System.DateTimeKind.Utc);
					otmSegment.Departure = new DepartureArrival()
					{
						location = segment.Origin?.Code,
						date = startDatetime,
						time = startDatetime,
						terminal = segment.OriginTerminal, 
						ExtensionPoint = new ExtensionPoint()
						{
							Any = new System.Xml.XmlElement[] { otmDepartureExtension.GetXmlElement() }
						}
					};

					var otmArrivalExtension = new XElement("Any");
					otmArrivalExtension.Add(segment.Destination.IataLocationXelement("Destination"));
					otmArrivalExtension.Add(new XElement("EndDateTime", ((Fenvato.TravelData.Segment)segment).EndDateTime.ToString("s")));

					// The same UTC relabeling as the departure time, applied to the end time.
					var endDatetime = new System.DateTime(((Fenvato.TravelData.Segment)segment).EndDateTime.Ticks, System.DateTimeKind.Utc);
					otmSegment.Arrival = new DepartureArrival()
					{
						location = segment.Destination?.Code,
						date = endDatetime,
						time = endDatetime,
						terminal = segment.DestinationTerminal,
						ExtensionPoint = new ExtensionPoint()
						{
							Any = new System.Xml.XmlElement[] { otmArrivalExtension.GetXmlElement() }
						}
					};

					segments.Add(otmSegment);
				}

				// A routing with no segments still yields a reference list with an empty Items
				// array.
				sourceSchedule.Items = segments.ToArray();
				sourceSchedules.Add(sourceSchedule);
			}

			

			// Append to `offers.Items1`, keeping whatever it already holds.
			if (offers.Items1 != null && offers.Items1.Any())
			{
				// Existing entries stay first, and the new segment lists follow them in routing
				// order.
				var items1 = offers.Items1.ToList();
				items1.AddRange(sourceSchedules);
				offers.Items1 = items1.ToArray();
			}
			else
				offers.Items1 = sourceSchedules.ToArray();
		}

		/// <summary>
		/// Builds an equipment element with Code, Name and ChangeOfPlane attributes; null equipment
		/// returns the bare element, and SetAttributeValue skips any attribute whose value is null.
		/// </summary>
		private static System.Xml.Linq.XElement AirEquipmentXElement(AirEquipment equipment, string name)
		{
			var element = new System.Xml.Linq.XElement(name);

			if (equipment != null)
			{
				element.SetAttributeValue("Code", equipment.Code);
				element.SetAttributeValue("Name", equipment.Name);
				element.SetAttributeValue("ChangeOfPlane", equipment.ChangeOfPlane);
			}

			return element;
		}
	}
}
