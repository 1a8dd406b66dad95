/*
 * Holds process-wide settings for the ancillary services controls in static properties: the main
 * window, the active currency, the service mode and a bit-flag display mode. The currency getters
 * read straight through Currency, so it must be assigned before any of them is used, or they throw
 * a NullReferenceException. The display booleans each test or change one flag of
 * AncillaryServiceDisplayMode.
 */
using System.Windows;

namespace Fenvato.Common.Controls.AncillaryServices
{
    internal static class ApplicationManager
    {
        public static Window MainWindow { get; set; }

        public static Currency Currency { get; set; }

        public static AncillaryServiceMode AncillaryServiceMode { get; set; }

        public static AncillaryServiceDisplayMode AncillaryServiceDisplayMode { get; set; }

        public static string CurrencyName
        {
            get
            {
                return Currency.Name;
            }
        }

        public static string CurrencyCode
        {
            get
            {
                return Currency.Code;
            }
        }

        public static int CurrencyDecimalDigits
        {
            get
            {
                return Currency.DecimalDigits;
            }
        }

        public static string CurrencyDescription
        {
            get
            {
                return Currency.Description;
            }
        }

        public static bool DisplayPricedChanged
        {
            get
            {
                // True only when all bits of the DisplayPricedChanged flag are set. Any other
                // flags in the mode do not affect the result.
                return (AncillaryServiceDisplayMode & AncillaryServiceDisplayMode.DisplayPricedChanged) == AncillaryServiceDisplayMode.DisplayPricedChanged;
            }
        }

        public static bool DisplayFlightInformation
        {
            get
            {
                return (AncillaryServiceDisplayMode & AncillaryServiceDisplayMode.DisplayFlightInformation) == AncillaryServiceDisplayMode.DisplayFlightInformation;
            }

            internal set
            {
                // Setting or clearing this one flag leaves every other display flag in the mode as
                // it was.
                if (value)
                {
                    AncillaryServiceDisplayMode |= AncillaryServiceDisplayMode.DisplayFlightInformation;
                }
                else
                {
                    AncillaryServiceDisplayMode &= ~AncillaryServiceDisplayMode.DisplayFlightInformation;
                }
            }
        }
    }
}
