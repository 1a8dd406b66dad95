/*
 * Holds one baggage allowance entry for display as a set of string properties. Each property reads
 * and writes a private field with no checks or conversion, so every value stays null until a
 * caller sets it.
 */
namespace Fenvato.GDTools
{
	public class BaggageDisplayInfo
	{
		/// <summary>
		/// The constructor sets nothing, so callers fill the object through the property setters
		/// after creating it.
		/// </summary>
		public BaggageDisplayInfo()
		{
		}

		#region class attributes

		private string uniqueKey;

		public string UniqueKey
		{
			get { return uniqueKey; }
			set { uniqueKey = value; }
		}


		private string quoteNumber;

		public string QuoteNumber
		{
			get { return quoteNumber; }
			set { quoteNumber = value; }
		}


		private string baggageType;
		public string BaggageType
		{
			get { return baggageType; }
			set { baggageType = value; }
		}


		private string passengerType;

		public string PassengerType
		{
			get { return passengerType; }
			set { passengerType = value; }
		}


		private string startPoint;

		public string StartPoint
		{
			get { return startPoint; }
			set { startPoint = value; }
		}


		private string endPoint;

		public string EndPoint
		{
			get { return endPoint; }
			set { endPoint = value; }
		}


		/// <summary>
		/// The allowance amount is kept as text rather than a number and is meant to be read
		/// together with BaggageAllowanceUnit; nothing here parses it or checks its range.
		/// </summary>
		private string baggageAllowanceValue;

		public string BaggageAllowanceValue
		{
			get { return baggageAllowanceValue; }
			set { baggageAllowanceValue = value; }
		}


		private string baggageAllowanceUnit;

		public string BaggageAllowanceUnit
		{
			get { return baggageAllowanceUnit; }
			set { baggageAllowanceUnit = value; }
		}


		private string vendorCode;

		public string VendorCode
		{
			get { return vendorCode; }
			set { vendorCode = value; }
		}


		/// <summary>
		/// Start and end segment numbers are separate strings set independently, and nothing checks
		/// that the start comes before the end.
		/// </summary>
		private string startSegmentNumber;

		public string StartSegmentNumber
		{
			get { return startSegmentNumber; }
			set { startSegmentNumber = value; }
		}


		private string endSegmentNumber;

		public string EndSegmentNumber
		{
			get { return endSegmentNumber; }
			set { endSegmentNumber = value; }
		}


		private string url;
		public string Url
		{
			get { return url; }
			set { url = value; }
		}
		#endregion
	}
}
