using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Documents;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.Controls.Pnr.Helper
{
    /// <summary>
    /// What the sections of the PNR viewer share: links, host answers shown as text, the
    /// additional services (DAS) display with its pay-now links, and formatting of the booking
    /// file's data.
    /// </summary>
    public class CurrentPNRSectionHelper
    {
        /// <summary>A link with <paramref name="text"/> that runs <paramref name="action"/> when clicked.</summary>
        public static Inline CreateLink(string text, Action action)
        {
            var link = new Hyperlink(new Run(text));
            link.Click += (s, e) => action();
            return link;
        }

        /// <summary>
        /// The host's answer to <paramref name="command"/> (every page of it), one line a row;
        /// the start-of-message lines are left out when <paramref name="removeSOM"/> is set. Null
        /// when the host cannot be asked.
        /// </summary>
        public static Span GetFormattedCommandResponse(string command, bool removeSOM)
        {
            ReadOnlyCollection<string> lines = SendToHost(command);
            if (lines == null)
            {
                return null;
            }

            var span = new Span();
            foreach (string line in lines.Where(l => !removeSOM || l.Trim() != CoreHelper.Instance.SOM))
            {
                if (span.Inlines.Count > 0)
                {
                    span.Inlines.Add(new LineBreak());
                }

                span.Inlines.Add(new Run(line));
            }

            return span;
        }

        /// <summary>The additional services display (*DAS) of the current booking file.</summary>
        public static ReadOnlyCollection<string> GetDasResponse()
        {
            string command = FormatsHelper.TranslateFormat("*DAS", Gds.Elsavan, UIHelper.Instance.CurrentTEControl);
            return SendToHost(command) ?? new ReadOnlyCollection<string>(new List<string>());
        }

        /// <summary>Whether an additional service of the display is still pending (held, not paid).</summary>
        public static bool IsPendingStatusExists(ReadOnlyCollection<string> dasResponse)
        {
            return dasResponse != null && dasResponse.Any(line => line.IndexOf("PENDING", StringComparison.OrdinalIgnoreCase) >= 0);
        }

        /// <summary>
        /// Shows the additional services display in <paramref name="span"/>; each pending service
        /// gets a pay-now link that shows the service's display in the terminal.
        /// </summary>
        public static void AddPayNowLinesToDasResponse(Span span, ReadOnlyCollection<string> dasResponse)
        {
            foreach (string line in dasResponse)
            {
                span.Inlines.Add(new Run(line));
                if (line.IndexOf("PENDING", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    span.Inlines.Add(new Run(" "));
                    span.Inlines.Add(CreateLink(NonLocalizableResources.HOLDSEATDASRESPONSEEPAYNOWLINK, () =>
                        CoreHelper.Instance.SendHostCommand(FormatsHelper.TranslateFormat("*DAS", Gds.Elsavan, UIHelper.Instance.CurrentTEControl), UIHelper.Instance.CurrentTEControl, true)));
                }

                span.Inlines.Add(new LineBreak());
            }

            if (span.Inlines.LastInline is LineBreak)
            {
                span.Inlines.Remove(span.Inlines.LastInline);
            }
        }

        /// <summary>
        /// The segment after <paramref name="currentSegment"/>: for a flight the next flight (or
        /// else the first open segment), for an open segment the next open segment.
        /// </summary>
        public Segment GetNextSegment(Segment currentSegment, BookingFile bookingFileProperty)
        {
            if (currentSegment == null || bookingFileProperty == null)
            {
                return null;
            }

            if (currentSegment is AirSegment)
            {
                return bookingFileProperty.Segments.FirstOrDefault(p => p.SegmentType == SegmentType.Air && p.SegmentNumber > currentSegment.SegmentNumber)
                       ?? bookingFileProperty.Segments.FirstOrDefault(p => p.SegmentType == SegmentType.OpenAir);
            }

            if (currentSegment is OpenAirSegment)
            {
                return bookingFileProperty.Segments.FirstOrDefault(p => p.SegmentType == SegmentType.OpenAir && p.SegmentNumber > currentSegment.SegmentNumber);
            }

            return null;
        }

        /// <summary>A card's expiry as the host writes it: "/D" with month and year, e.g. "/D0327".</summary>
        public string FormatedExpiration(DateTime expirationDate)
        {
            return string.Format(CultureInfo.InvariantCulture, "/D{0:00}{1:00}", expirationDate.Month, expirationDate.Year % 100);
        }

        /// <summary>A card's expiry as received, after "/D".</summary>
        public string FormatedExpiration(string expirationDate)
        {
            return "/D" + expirationDate;
        }

        /// <summary>
        /// The address as the host writes it: name, street, city and country and the optional
        /// lines, each after an asterisk, then the postal code.
        /// </summary>
        public string GetAddressDataFromBookingFile(Address address)
        {
            if (address == null)
            {
                return string.Empty;
            }

            var parts = new[] { address.Street, address.CityAndCountry, address.OptionalLine1, address.OptionalLine2, address.OptionalLine3 };
            string text = address.Name ?? string.Empty;
            foreach (string part in parts.Where(p => p != null))
            {
                text += NonLocalizableResources.SIMBOL_ASTERISK + part;
            }

            if (address.PostalCode != null)
            {
                text += NonLocalizableResources.SIMBOL_ASTERISK + address.PostalCode;
            }

            return text;
        }

        private static ReadOnlyCollection<string> SendToHost(string command)
        {
            TEControl terminal = UIHelper.Instance.CurrentTEControl;
            if (terminal == null || terminal.Connection == null || string.IsNullOrEmpty(command))
            {
                return null;
            }

            SessionedCommunicationFactory factory = terminal.Connection.CommunicationFactory;
            return factory.SendTerminalCommand(command, CommonConstants.MORE_COMMAND, string.Empty, ")>", string.Empty, true);
        }
    }
}
