/*
 * Builds one seat record for a passenger on a segment from an XML seat node. It reads the seat
 * location and status code from child elements and looks up a status description from local data.
 * Each AttribAry/Attrib element becomes a SeatAttribute. All of this work happens in the
 * constructor, and afterwards the object is a set of settable properties.
 */
using System.Xml;
using System.Collections.Generic;

namespace Fenvato.GDTools
{
	public class SeatAssignment
	{
		private string statusText = string.Empty;

		public SeatAssignment(XmlNode seatNode, Segment segment, Passenger pax)
		{
			AssociatedSegment = segment;
			AssociatedPassenger = pax;
			SeatNumber = Utilities.GetChildNodeText(seatNode, "Locn");
			StatusCode = Utilities.GetChildNodeText(seatNode, "Status");
			// StatusCode must be assigned before this line, because the description lookup uses
			// it.
			StatusDescription = LocalData.DBAccess.GetSegmentStatusDescription(StatusCode);
			// The list is created before the loop, so a seat node with no Attrib children yields
			// an empty list.
			SeatAttributes = new List<SeatAttribute>();
			XmlNodeList nodes = seatNode.SelectNodes("AttribAry/Attrib");
			string value;
			foreach (XmlNode node in nodes)
			{
				value = Utilities.GetNodeText(node);
				SeatAttributes.Add(Utilities.GetSeatType(value));
			}
		}

		#region class attributes

		private Passenger associatedPassenger;

		public Passenger AssociatedPassenger
		{
			get { return associatedPassenger; }
			set { associatedPassenger = value; }
		}

		private Segment associatedSegment;

		public Segment AssociatedSegment
		{
			get { return associatedSegment; }
			set { associatedSegment = value; }
		}


		private string seatNumber;

		public string SeatNumber
		{
			get { return seatNumber; }
			set { seatNumber = value; }
		}


		private string statusCode;

		public string StatusCode
		{
			get { return statusCode; }
			set { statusCode = value; }
		}


		private string statusDescription;

		public string StatusDescription
		{
			get { return statusDescription; }
			set { statusDescription = value; }
		}


		private List<SeatAttribute> seatAttributes;

		public List<SeatAttribute> SeatAttributes
		{
			get { return seatAttributes; }
			set { seatAttributes = value; }
		}
		#endregion
	}
}
