/*
 * DecodeSection is a text span that describes one flight segment, with optional parts that can be
 * left out. The constructor loads the markup and makes the span its own data source, so the string
 * properties below can be bound. It then removes each inline whose flag is false and adds one line
 * to the technical-stops span for each leg. The properties recompute their text from the stored
 * segment every time they are read.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Controls
{
    /// <summary>
    /// Interaction logic for DecodeSection.xaml
    /// </summary>
    public partial class DecodeSection : Span
    {
        private AirSegment airSegment;

        public DecodeSection(AirSegment segment, bool showOrigin, bool showDestination,
                   bool showAirline, bool showFlightDetails,
                   bool showAircraft, bool showOperatedBy,
                   bool showTechnicalStops)
        {
                this.InitializeComponent();
                // The segment must be stored before the data context is set and before
                // DisplayTechnicalStops runs, because both depend on airSegment.
                this.airSegment = segment;
                this.DataContext = this;
                if (!showOrigin) this.Inlines.Remove(OriginAirport);
                if (!showDestination) this.Inlines.Remove(DestinationAirport);
                if (!showAirline) this.Inlines.Remove(Airline);
                if (!showFlightDetails) this.Inlines.Remove(FlightDetails);
                if (!showAircraft) this.Inlines.Remove(this.Equipment);
                if (!showOperatedBy) this.Inlines.Remove(OperatingAirline);
                // The span is also dropped when Legs is null or empty, which keeps
                // DisplayTechnicalStops from running on a null list.
                if (!showTechnicalStops || airSegment.Legs == null || airSegment.Legs.Count == 0) this.Inlines.Remove(TechnicalStopsSpan);
                else this.DisplayTechnicalStops();
        }

        public string Origin
        {
            get { return (this.airSegment.Origin.Name.ToUpper() + " " + this.airSegment.Origin.CityName.ToUpper()); }
        }

        public string Destination
        {
            get { return (this.airSegment.Destination.Name.ToUpper() + " " + this.airSegment.Destination.CityName.ToUpper()); }
        }

        public string Vendor
        {
            get { return this.airSegment.Carrier.Name.ToUpper(); }
        }

        public string OperatedBy
        {
            get
            {
                // The named operating carrier takes precedence over the free-text entries.
                if (this.airSegment.OperatedBy != null)
                {
                    return this.airSegment.OperatedBy.Name.ToUpper();
                }
                else if (this.airSegment.OperatedByText != null && this.airSegment.OperatedByText.Count > 0)
                {
                    // Free-text entries are joined with spaces, so ["A","B"] gives "A B". When
                    // neither the carrier nor the text is present, the result is empty.
                    return string.Join(" ", this.airSegment.OperatedByText);
                }
                else return string.Empty;
            }
        }

        public string TerminalInfo
        {
            get
            {
                string retval = string.Empty;

                if (!string.IsNullOrEmpty(this.airSegment.OriginTerminal))
                {
                    retval += "DEP " + this.airSegment.Origin.Code + " TERMINAL " + this.airSegment.OriginTerminal;
                    // The " / " separator is added only when both terminals exist, giving "DEP ABC
                    // TERMINAL 1 / ARR XYZ TERMINAL 2".
                    retval += (!string.IsNullOrEmpty(this.airSegment.DestinationTerminal)) ? " / " : string.Empty;
                }

                if (!string.IsNullOrEmpty(this.airSegment.DestinationTerminal))
                    retval += "ARR " + this.airSegment.Destination.Code + " TERMINAL " + this.airSegment.DestinationTerminal;

                return retval.ToUpper();
            }
        }

        public string FlyingTime
        {
            // Hours are not padded but minutes are, so 2 hours 5 minutes shows as "2:05".
            get { return this.airSegment.Duration.Hours + ":" + this.airSegment.Duration.Minutes.ToString("00"); }
        }

        public string Aircraft
        {
            get { return (this.airSegment.EquipmentType.Name != null) ? this.airSegment.EquipmentType.Name.ToUpper() : "-----"; }
        }

        private void DisplayTechnicalStops()
        {
            foreach (var leg in this.airSegment.Legs)
            {
                // The two airport codes are joined with no separator. Both hour and minute parts
                // are padded, so 1 hour 30 minutes shows as "01:30".
                string textLeg = "Stop in " +
                                    leg.Origin.Code + leg.Destination.Code + ", For " +
                                    leg.FlightDuration.Hours.ToString("00") + ":" +
                                    leg.FlightDuration.Minutes.ToString("00");

                this.TechnicalStopsSpan.Inlines.Add(new Run(textLeg));
                this.TechnicalStopsSpan.Inlines.Add(new LineBreak());
            }
        }
    }
}
