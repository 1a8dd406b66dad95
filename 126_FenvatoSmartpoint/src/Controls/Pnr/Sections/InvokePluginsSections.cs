namespace Fenvato.Smartpoint.Controls.Pnr.Sections
{
    using System.Collections.Generic;
    using System.Windows.Documents;
    using Fenvato.Smartpoint.Helpers;
    using Fenvato.Smartpoint.Helpers.Core;
    using Fenvato.Smartpoint.Helpers.UI;
    using Fenvato.TravelData;

    /// <summary>
    /// The PNR sections another plug-in draws: the electronic ticket data (GetTicketCommand) and
    /// the filed fares (GetFiledFareDisplay). The plug-in answers with the span under "Span".
    /// </summary>
    public class InvokePluginsSections
    {
        /// <summary>
        /// Shows the electronic ticket data (*HTE in the current host's format).
        /// </summary>
        public void LoadElectronicData(BookingFile bookingFileProperty, Span spanElectronicDataLine)
        {
            if (spanElectronicDataLine == null || bookingFileProperty == null)
            {
                return;
            }

            spanElectronicDataLine.Inlines.Add(new LineBreak());
            var parameters = new Dictionary<string, object>
            {
                { "Command", FormatsHelper.TranslateFormat("*HTE", Gds.Elsavan, UIHelper.Instance.CurrentTEControl) },
                { "ParentWindowName", UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.SmartWindowID },
                { "ParentSpan", spanElectronicDataLine }
            };

            Dictionary<string, object> results = CoreHelper.Instance.InvokePluginCommand("GetTicketCommand", parameters);
            object span;
            if (results != null && results.TryGetValue("Span", out span))
            {
                spanElectronicDataLine.Inlines.Clear();
                if (((Span)span).DataContext != null)
                {
                    spanElectronicDataLine.DataContext = ((Span)span).DataContext;
                }

                spanElectronicDataLine.Inlines.Add((Span)span);
            }
        }

        /// <summary>
        /// Shows the filed fares of the booking file; <paramref name="showDetailedFare"/> for the
        /// full view.
        /// </summary>
        public void LoadFiledFares(BookingFile bookingFileProperty, Span spanFiledFares, bool showDetailedFare)
        {
            if (spanFiledFares == null || bookingFileProperty == null)
            {
                return;
            }

            spanFiledFares.Inlines.Clear();
            if (bookingFileProperty.FiledFares.Count == 0)
            {
                return;
            }

            var parameters = new Dictionary<string, object>
            {
                { "FiledFares", bookingFileProperty.FiledFares },
                { "ShowDetailedFare", showDetailedFare }
            };

            Dictionary<string, object> results = CoreHelper.Instance.InvokePluginCommand("GetFiledFareDisplay", parameters);
            object span;
            if (results != null && results.TryGetValue("Span", out span))
            {
                spanFiledFares.Inlines.Add((Span)span);
            }
        }

        /// <summary>
        /// Draws the filed fares of the booking file again (after they changed).
        /// </summary>
        public void UpdateFiledFares(BookingFile bookingFileProperty, Span spanFiledFares)
        {
            this.LoadFiledFares(bookingFileProperty, spanFiledFares, false);
        }
    }
}
