/*
 * Code-behind for a text element that shows one air segment's decoded details. The constructor
 * removes the inline parts that were not requested. Assigning Segment stores the segment and makes
 * the element its own data context. The XAML bindings then read the upper-cased strings that the
 * properties below build from that segment.
 */
using System.Windows.Markup;

namespace Fenvato.Smartpoint.Plugins.FocalpointShopping
{
	using TravelData = global::Fenvato.TravelData;

	/// <summary>
	/// Interaction logic for DecodeSection.xaml
	/// </summary>
	public partial class DecodeSection
	{
		/// <summary>
		/// Read by every getter below, so each getter dereferences it and needs Segment to have
		/// been assigned first.
		/// </summary>
		private TravelData.AirSegment airSegment;

		/// <summary>
		/// Each false flag removes the matching named inline from this element's Inlines
		/// collection. The removed part then takes no space in the flowed text, rather than sitting
		/// there empty.
		/// </summary>
		public DecodeSection(bool showOrigin, bool showDestination, bool showAirline, bool showFlightDetails, bool showAircraft)
		{
            // Must run first, because it creates the named inlines that the removals below refer
            // to.
            InitializeComponent();

            if (!showOrigin)
                Inlines.Remove(this.OriginAirport);

            if (!showDestination)
                Inlines.Remove(this.DestinationAirport);

            if (!showAirline)
                Inlines.Remove(this.Airline);

            if (!showFlightDetails)
                Inlines.Remove(this.FlightDetails);

            if (!showAircraft)
                Inlines.Remove(this.Equipment);
		}

		public TravelData.AirSegment Segment
        {
            set
            {
                this.airSegment = value;
                // Bindings in the XAML resolve against this object's own properties; the caller
                // sets the segment after construction, so they are joined only once it is here.
                this.DataContext = this;
            }
		}

		public string Origin
		{
			get
			{
                // Joins name and city with a comma and a space, upper-casing both.
                return this.airSegment.Origin.Name.ToUpper() + ", " + this.airSegment.Origin.CityName.ToUpper();
			}
		}


        public string Destination
		{
			get
			{
                return this.airSegment.Destination.Name.ToUpper() + ", " + this.airSegment.Destination.CityName.ToUpper();
			}
		}
		
        public string Vendor
		{
			get
			{
                return this.airSegment.Carrier.Name.ToUpper();
			}
		}

		public string TerminalInfo
		{
			get
			{
                // Starts empty, so a segment with neither terminal yields an empty string.
                var terminalInfo = string.Empty;

                if (!string.IsNullOrEmpty(this.airSegment.OriginTerminal))
                {
                    terminalInfo += "DEPARTS " + this.airSegment.Origin.Code + " TERMINAL " + this.airSegment.OriginTerminal;
                    // The separator is added only when an arrival part will follow, so an
                    // origin-only value has no trailing dash.
                    terminalInfo += !string.IsNullOrEmpty(this.airSegment.DestinationTerminal) ? " - " : string.Empty;
                }

                if (!string.IsNullOrEmpty(this.airSegment.DestinationTerminal))
                    terminalInfo += "ARRIVES " + this.airSegment.Destination.Code + " TERMINAL " + this.airSegment.DestinationTerminal;
                
                // For example, origin terminal "2" and destination terminal "B" give "DEPARTS
                // <origin code> TERMINAL 2 - ARRIVES <destination code> TERMINAL B". With only
                // "B", the result is just the ARRIVES part.
                return terminalInfo.ToUpper();
			}
		}

		public string FlyingTime
		{
			get
			{
                var hours = this.airSegment.Duration.Hours;
                // Minutes are padded to two digits and hours are not, so 2 hours 5 minutes gives
                // "2:05".
                return hours + ":" + this.airSegment.Duration.Minutes.ToString("00");
			}
		}

        public string Aircraft
        {
            get
            {
                return this.airSegment.EquipmentType.Name.ToUpper();
            }
        }
	}
}
