/*
 * Renders one fare of a filed fare quote as a span holding passenger lines, the fare construction
 * text, an additional line, the fare amount line, segment lines, notes and exempted taxes. The
 * constructor adds the passenger lines once and then, if the fare has a construction string, runs
 * LoadQuoteDetail. UpdateQuoteDetail swaps in a new fare and reruns LoadQuoteDetail, which clears
 * and refills every detail span but leaves the passenger lines as they were. Long construction and
 * amount text is cut into runs of 62 characters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Documents;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.DesktopHelper;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.FiledFareDisplay
{
    public partial class PassengerTypeQuote : Span
    {
        #region Constructor

        public PassengerTypeQuote(AirFiledFare fareQuote, ReadOnlyCollection<Segment> flightSegments,
            ReadOnlyCollection<AirFiledFarePassenger> filedFarePassengers, Collection<int> selectedPaxNumbers,
            int filedFareNumber)
        {
            InitializeComponent();

            // Pointing DataContext at the span itself lets bindings on it resolve against its own
            // properties.
            this.DataContext = this;

            this.FareQuote = fareQuote;
            this.FlightSegments = flightSegments;
            this.FiledFareNumber = filedFareNumber;
            // Passengers are loaded only here, so a later UpdateQuoteDetail keeps the passenger
            // lines built from the first fare.
            this.LoadPassengers(selectedPaxNumbers, filedFarePassengers);

            // Without a construction string, only the passenger lines are built.
            if (this.FareQuote.FareConstruction != null)
                this.LoadQuoteDetail();

        }

        #endregion Constructor

        #region Properties

        public AirFiledFare FareQuote { get; private set; }

        public ReadOnlyCollection<Segment> FlightSegments { get; private set; }

        /// <summary>
        /// Rebuilt on each LoadQuoteDetail from the fare and the flight segments. LoadSegments
        /// reads its related segments.
        /// </summary>
        public FareConstruction Construction { get; set; }

        public int FiledFareNumber { get; set; }
        #endregion Properties

        #region Public methods

        public void UpdateQuoteDetail(AirFiledFare newQuote)
        {
            // When the new fare has no construction string, FareQuote changes but the detail spans
            // keep what the previous load put there.
            this.FareQuote = newQuote;

            if (this.FareQuote.FareConstruction != null)
                this.LoadQuoteDetail();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Called again from UpdateQuoteDetail; each span is cleared before it is filled, so a
        /// reload replaces the earlier details.
        /// </summary>
        private void LoadQuoteDetail()
        {

            // The construction is built before the spans are filled, because LoadSegments reads
            // its RelatedSegments and ParsedSuccessfully.
            this.Construction = new FareConstruction(FareQuote, FlightSegments, false);
              
            this.LoadFareConstruction();
            this.AddittionalFeesSpan.Inlines.Clear();
            this.AddittionalFeesSpan.Inlines.Add(new AdditionalLine(FiledFareNumber));
            this.LoadFareAmountSpan();
            // Fare basis links are requested only when the construction string parsed
            // successfully.
            this.LoadSegments(this.Construction.ParsedSuccessfully);
            this.LoadNotes();
            this.LoadExemptTaxes();

            this.SpacerSpan.Inlines.Clear();
            this.SpacerSpan.Inlines.Add(new LineBreak());
        }

        private void LoadNotes()
        {
            if (FareQuote.FareNotes != null && FareQuote.FareNotes.Count > 0)
            {
                this.NotesSpan.Inlines.Clear();
                foreach (String note in FareQuote.FareNotes)
                {
                    this.NotesSpan.Inlines.Add(new Run(note));
                    this.NotesSpan.Inlines.Add(new LineBreak());
                }
            }
            else
            {
                // The span is kept but emptied, so a later reload can add notes back into it.
                this.NotesSpan.Inlines.Clear();
            }
        }

        private void LoadPassengers(Collection<int> selectedPaxNumbers, ReadOnlyCollection<AirFiledFarePassenger> filedFarePassengers)
        {
            foreach (Person pax in FareQuote.Passengers)
            {
                // An empty selection shows every passenger of the fare.
                if (selectedPaxNumbers.Count == 0 || selectedPaxNumbers.Contains(pax.PassengerNumber))
                {
                    // First throws InvalidOperationException when no filed-fare passenger has the
                    // same passenger number.
                    AirFiledFarePassenger filedFarePax = filedFarePassengers.First(e => e.Passenger.PassengerNumber == pax.PassengerNumber);
                    PassengerLine line = new PassengerLine(FareQuote, pax, filedFarePax);
                    this.PassengersSpan.Inlines.Add(line);
                }
            }
        }

        private void LoadFareConstruction()
        {
            FareConstructionSpan.Inlines.Clear();
            Span fareConstructionLine = new Span();
            
            string fareConstruction = FareQuote.FareConstruction;

            // A 130-character string gives runs of 62, 62 and 6. A string of exactly 62 characters
            // gives one run and leaves nothing for the tail.
            while (fareConstruction.Length >= 62)
            {
                FareConstructionSpan.Inlines.Add(new Run(fareConstruction.Substring(0, 62)));
                fareConstruction = fareConstruction.Substring(62);
            }

            if (fareConstruction.Length > 0)
                FareConstructionSpan.Inlines.Add(new Run(fareConstruction.Substring(0, fareConstruction.Length)));

            FareConstructionSpan.Inlines.Add(new LineBreak());
        }

        private void LoadFareAmountSpan()
        {
            FareAmountSpan.Inlines.Clear();
            // The en-US number format always writes a period as the decimal separator with two
            // decimals, so 12.5 becomes "12.50" on any machine culture.
            var numberFormat = new System.Globalization.CultureInfo("en-US", false).NumberFormat;
            // The currency code sits right against the amount, so a base of 100 in USD reads "FARE
            // USD100.00".
            String line = "FARE " + FareQuote.BaseAmountCurrency + String.Format(numberFormat, "{0:0.00}", FareQuote.BaseAmount);

            if (FareQuote.EquivalentAmount.HasValue)
            {
                line += " EQU " + FareQuote.EquivalentAmountCurrency + String.Format(numberFormat, "{0:0.00}", FareQuote.EquivalentAmount);
            }

            foreach (AirTax tax in FareQuote.Taxes)
            {
                // Exempt taxes are left out of the amount line and listed instead by
                // LoadExemptTaxes.
                if (!tax.Exempt)
                {
                    // Each tax puts the amount before its code, such as " TAX 5.60" followed
                    // directly by the code.
                    line += " TAX " + String.Format(numberFormat, "{0:0.00}", tax.Amount) + tax.Code;
                }
            }

            line += " TOT " + FareQuote.TotalAmountCurrency + String.Format(numberFormat, "{0:0.00}", FareQuote.TotalAmount);

            while (line.Length >= 62)
            {
                FareAmountSpan.Inlines.Add(new Run(line.Substring(0, 62)));
                line = line.Substring(62);
            }

            if (line.Length > 0)
                FareAmountSpan.Inlines.Add(new Run(line.Substring(0, line.Length)));
            
            FareAmountSpan.Inlines.Add(new LineBreak());
        }

        private void LoadSegments(bool showFareBasisLinks)
        {
            this.SegmentsSpan.Inlines.Clear();

          
            // No segment lines are shown when the fare carries no segment information.
            if (this.FareQuote.SegmentInformation == null || Construction == null)
                return;


            foreach (FareRelatedSegment fareRelatedSegment in Construction.RelatedSegments)
            {
                // The passenger type code comes from the fare's passenger type and specific code,
                // so every segment line gets the same value.
                var passengerTypeCode = TravelCodeTranslator.GetPassengerTypeCode(this.FareQuote.PassengerType, this.FareQuote.SpecificPassengerTypeCode);
                SegmentLine line = new SegmentLine(fareRelatedSegment, Construction, passengerTypeCode, showFareBasisLinks);
                this.SegmentsSpan.Inlines.Add(line);
            }
        }

        private void LoadExemptTaxes()
        {
            this.ExemptTaxesSpan.Inlines.Clear();
            // Two exempt taxes with codes A and B produce the single line "TAX EXEMPTED - A B ".
            if (this.FareQuote.Taxes.Any(e => e.Exempt))
            {
                String exempt = "TAX EXEMPTED - ";
                foreach (AirTax tax in this.FareQuote.Taxes)
                    if (tax.Exempt)
                        exempt += tax.Code + " ";

                this.ExemptTaxesSpan.Inlines.Add(exempt);
                this.ExemptTaxesSpan.Inlines.Add(new LineBreak());
            }
        }

        #endregion Private methods
    }
}
