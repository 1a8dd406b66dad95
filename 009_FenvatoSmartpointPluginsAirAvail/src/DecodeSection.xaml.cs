/*
 * Shows the decoded details of one air segment inside a flow document: airports, carrier, flight
 * details, aircraft, operating carrier and technical stops. The constructor loads the XAML and
 * stores the segment. It then makes itself the data context so the XAML can bind to the string
 * properties, and removes each section whose flag is off. Technical stop lines are built in code
 * from the segment's legs instead of being bound.
 */
namespace Fenvato.Smartpoint.Plugins.AirAvailability
{
    using System;
	using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Collections.Generic;

	/// <summary>
	/// Interaction logic for DecodeSection.xaml
	/// </summary>
    public partial class DecodeSection : Span
	{
        /// <summary>
        /// Set once in the constructor and read by every property below.
        /// </summary>
        private Fenvato.TravelData.AirSegment airSegment;

        public DecodeSection(Fenvato.TravelData.AirSegment segment,
                             bool showOrigin,
                             bool showDestination,
                             bool showAirline,
                             bool showFlightDetails,
                             bool showAircraft,
                             bool showOperatedBy,
                             bool showTechnicalStops)
		{      
            this.InitializeComponent();
            // The segment is set before the data context, so no binding reads it unset; every
            // property below needs it to be non-null.
            this.airSegment = segment;
           
            this.DataContext = this;

            // Each false flag removes the matching named inline from the span, so that section is
            // not rendered at all instead of appearing empty.
            if (!showOrigin)
            {
                this.Inlines.Remove(OriginAirport);
            }

            if (!showDestination)
            {
                this.Inlines.Remove(DestinationAirport);
            }

            if (!showAirline)
            {
                this.Inlines.Remove(Airline);
            }

            if (!showFlightDetails)
            {
                this.Inlines.Remove(FlightDetails);
            }

            if (!showAircraft)
            {
                this.Inlines.Remove(Equipment);
            }

            if (!showOperatedBy)
            {
                this.Inlines.Remove(OperatingAirline);
            }

            // Technical stops appear only when they are requested and the segment has at least one
            // leg; otherwise their span is removed.
            if (!showTechnicalStops
                || this.airSegment.Legs == null
                || this.airSegment.Legs.Count == 0 )
            {
                this.Inlines.Remove(this.TechnicalStopsSpan);
            }
            else
            {
                this.DisplayTechnicalStops();
            }
		}

        public string Origin
        {
            get
            {
                return airSegment.Origin.Name.ToUpper() + ", " + airSegment.Origin.CityName.ToUpper();
            }
        }

        public string Destination
        {
            get
            {
                return airSegment.Destination.Name.ToUpper() + ", " + airSegment.Destination.CityName.ToUpper();
            }
        }

        public string Vendor
        {
            get
            {
                return airSegment.Carrier.Name.ToUpper();
            }
        }

        public string OperatedBy
        {
            get
            {
                return airSegment.OperatedBy == null ? string.Empty : airSegment.OperatedBy.Name.ToUpper();
            }
        }
       
        /// <summary>
        /// Example: origin terminal 2 and destination terminal B give DEPARTS, origin code,
        /// TERMINAL 2 - ARRIVES, destination code, TERMINAL B. The separator is added only when
        /// both terminals are present, and the result is empty when neither is.
        /// </summary>
        public string TerminalInfo
        {
            get
            {
                string info = string.Empty;

                if (!String.IsNullOrEmpty(airSegment.OriginTerminal))
                {
                    info = info + "DEPARTS " + airSegment.Origin.Code + " TERMINAL " + airSegment.OriginTerminal;
                    info += !String.IsNullOrEmpty(airSegment.DestinationTerminal) ? " - " : string.Empty;
                }

                if (!String.IsNullOrEmpty(airSegment.DestinationTerminal))
                {
                    info = info + "ARRIVES " + airSegment.Destination.Code + " TERMINAL " + airSegment.DestinationTerminal;
                }

                return info.ToUpper();
            }
        }

        /// <summary>
        /// Hours are unpadded and minutes always have two digits, so 2 hours 5 minutes gives 2:05.
        /// </summary>
        public string FlyingTime
        {
            get
            {
                return airSegment.Duration.Hours.ToString() + ":" + airSegment.Duration.Minutes.ToString("00");
            }
        }

        public string Aircraft
        {
            get
            {
                // Shows UNKNOWN when the equipment type has no name.
                return airSegment.EquipmentType.Name == null ? "UNKNOWN" : airSegment.EquipmentType.Name.ToUpper();             
            }         
        }
       
        private void DisplayTechnicalStops()
        {
            foreach (Fenvato.TravelData.AirSegmentLeg leg in airSegment.Legs)
            {
                // Builds one line per leg: fifteen spaces, the origin and destination codes run
                // together, a space, then hours and minutes both padded. For example, codes AAA
                // and BBB with 1 hour 5 minutes give AAABBB 01:05 after the indent.
                string technicalStopsText = "               "
                                            + leg.Origin.Code
                                            + leg.Destination.Code
                                            + " "
                                            + leg.FlightDuration.Hours.ToString("00")
                                            + ":"
                                            + leg.FlightDuration.Minutes.ToString("00");
                this.TechnicalStopsSpan.Inlines.Add(new Run(technicalStopsText));
                this.TechnicalStopsSpan.Inlines.Add(new LineBreak());
            }
        }
    }
}
