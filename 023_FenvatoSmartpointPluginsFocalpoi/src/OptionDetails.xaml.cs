/*
 * Renders the fare details of an option as a span of terminal-style text lines. Each fare gets a
 * passenger-number header with its type code, then its information lines, the fare construction
 * and a one-line amount breakdown, followed by a blank line.
 */
namespace Fenvato.Smartpoint.Plugins.FocalpointShopping
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using Fenvato.TravelData;
    using System.Globalization;

    /// <summary>
    /// Interaction logic for OptionDetails.xaml
    /// </summary>
    public partial class OptionDetails : Span
    {
        /// <summary>
        /// The en-US format writes amounts with a decimal point whatever the current culture.
        /// </summary>
        NumberFormatInfo usaNumberFormat = new CultureInfo("en-US", false).NumberFormat;

        public OptionDetails(ReadOnlyCollection<Airfare> fares, int optionNumber)
        {
            InitializeComponent();
            this.LoadFares(fares, optionNumber);
        }

        private void LoadFares(ReadOnlyCollection<Airfare> fares, int optionNumber)
        {
            // Passenger numbers run on across fares. Example: a fare for 2 adults followed by one
            // for 1 child gives "FS-1/2 ADT" and "FS-3 CNN".
            int paxSequence = 1;
            string fareInformation;

            foreach (Airfare fare in fares)
            {
                fareInformation = "FS-";

                // A fare with zero passengers adds no numbers and does not advance the sequence.
                int lastPaxElement = paxSequence + fare.NumberOfPassengers;

                for (int i = paxSequence; i < lastPaxElement; i++)
                {
                    fareInformation += i.ToString();

                    if (i + 1 < lastPaxElement)
                    {
                        fareInformation += "/";
                    }
                }
                paxSequence = lastPaxElement;

                fareInformation += " ";

                // Adult, Child and Infant map to fixed codes; any other type uses the fare's own
                // specific code.
                switch (fare.PassengerType)
                {
                    case PassengerType.Adult:
                        fareInformation += "ADT";
                        break;
                    case PassengerType.Child:
                        fareInformation += "CNN";
                        break;
                    case PassengerType.Infant:
                        fareInformation += "INF";
                        break;
                    default:
                        fareInformation += fare.SpecificPassengerTypeCode;
                        break;
                }
                
                this.Inlines.Add(new Run(fareInformation.ToUpper()));
                this.Inlines.Add(new LineBreak());

                foreach (string information in fare.Information)
                {
                    this.Inlines.Add(new Run(information));
                    this.Inlines.Add(new LineBreak());
                }

                this.Inlines.Add(new Run(fare.FareConstruction));
                this.Inlines.Add(new LineBreak());
                this.Inlines.Add(new Run(this.GetFareBreakdownString(fare)));
                this.Inlines.Add(new LineBreak());
                this.Inlines.Add(new LineBreak());
            }
        }

        /// <summary>
        /// Builds "FARE" with the base currency and amount, an "EQU" part only when an equivalent
        /// currency is set, and "XT" followed by each tax code with its amount or "EXEMPT". It ends
        /// with "TOT" and the total currency and amount, all amounts at two decimals. Example: base
        /// USD 100 with one tax AB of 12.5 and total 112.5 gives "FARE USD100.00 XT AB12.50  TOT
        /// USD112.50 ".
        /// </summary>
        private string GetFareBreakdownString(Airfare fare)
        {
            string fareBreakdowString = "FARE " + fare.BaseAmountCurrency.ToUpper() + String.Format(usaNumberFormat, "{0:0.00}", fare.BaseAmount) + " ";

            if (!String.IsNullOrEmpty(fare.EquivalentAmountCurrency))
            {
                fareBreakdowString += "EQU " + fare.EquivalentAmountCurrency.ToUpper() + String.Format(usaNumberFormat, "{0:0.00}", fare.EquivalentAmount) + " ";
            }

            if (fare.Taxes != null && fare.Taxes.Count > 0)
            {
                fareBreakdowString += "XT ";
            }

            foreach (AirTax tax in fare.Taxes)
            {
                if (tax.Exempt)
                {
                    fareBreakdowString += tax.Code + "EXEMPT ";
                }
                else
                {
                    fareBreakdowString += tax.Code + String.Format(usaNumberFormat, "{0:0.00}", tax.Amount) + " ";
                }
            }

            // The leading space here, plus the trailing space after the last tax, gives a double
            // space before TOT.
            fareBreakdowString += " TOT " + fare.TotalAmountCurrency.ToUpper() + String.Format(usaNumberFormat, "{0:0.00}", fare.TotalAmount) + " ";

            return fareBreakdowString;
        }
    }
}
