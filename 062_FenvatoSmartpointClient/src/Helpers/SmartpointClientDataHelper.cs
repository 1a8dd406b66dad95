/*
 * Reads client-file lines, the current booking file, and host and agency data from the current
 * Smartpoint terminal connection, wrapping several SDK reads in Tracker.TrackDependency as UI
 * dependencies. ParseCodesFromClientFile builds on ParseLinesForPrefix. The host-settings methods
 * all go through two static properties that re-read UIHelper.Instance.CurrentTEControl.Connection
 * on every access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Core.Tracking;
using Fenvato.SmartpointClient.Helpers.Interfaces;
using Fenvato.SmartpointClient.Models.Wrappers;
using Fenvato.Smartpoint;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.Smartpoint.Helpers.UI;
using static Fenvato.Tracking.Telemetry;
using Fenvato.TravelData;

namespace Fenvato.SmartpointClient.Helpers
{
    public class SmartpointClientDataHelper: ISmartpointClientDataHelper
    {
        /// <summary>
        /// Nothing is cached, so each read follows whichever terminal control is current at that
        /// moment.
        /// </summary>
        private static HostUserSettings HostSettings => Connection.HostUserSettings;
        private static Connection Connection => UIHelper.Instance.CurrentTEControl.Connection;
        /// <summary>
        /// A line with LineNumber equal to int.MinValue counts as a continuation: it is appended
        /// with no separator to the prefixed line before it and skipped by the outer loop. Example:
        /// "P/AB" followed by an unnumbered "/CD" gives "P/AB/CD". The StartsWith test here uses
        /// the current culture.
        /// </summary>
        public List<string> ParseLinesForPrefix(ClientFile clientFile, string prefix)
        {
            var lines = clientFile?.Lines;
            var availabilityLines = new List<string>();
            if (lines != null)
            {
                for (var i = 0; i < lines.Count; i++)
                {
                    var line = lines[i].Text;
                    if (!string.IsNullOrEmpty(line) && line.StartsWith(prefix))
                    {
                        for (var j = i + 1; j < lines.Count; j++)
                        {
                            var newLine = lines[j];
                            if (newLine.LineNumber != int.MinValue) break;
                            line += newLine.Text;
                            i++;
                        }
                        availabilityLines.Add(line);
                    }
                }
            }
            return availabilityLines;
        }

        public List<string> ParseCodesFromClientFile(ClientFile clientFile, string prefix)
        {
            var line = ParseLinesForPrefix(clientFile, prefix).FirstOrDefault();

            // Only the first prefixed line is used. Every occurrence of the prefix plus "/" is
            // removed before splitting on '/' and empty pieces are dropped, so prefix "P" and
            // "P/AB//CD" give ["AB", "CD"]. With no matching line the result is an empty list.
            var codes = line?
                .Replace(prefix + "/", string.Empty)
                .Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)
                .ToList();

            return codes ?? new List<string>();
        }

        public IBookingFile RetrieveCurrentBookingFileInfo()
        {
            return Tracker.TrackDependency(
                TrackingDependencyTypes.UI.ToString(),
                "Smartpoint SDK: Get Current Booking File",
                () => BookingFileWrapper.Create(PnrHelper.Instance.RetrieveCurrentBookingFileInfo()));
        }

        public string GetCurrentPcc()
        {
            // HostSettings is read once for this check and again inside the tracked call.
            if (HostSettings == null)
            {
                return null;
            }
            return Tracker.TrackDependency(
                TrackingDependencyTypes.UI.ToString(),
                "Smartpoint SDK: Get Current PCC",
                () => HostSettings.CurrentPcc);
        }

        public IataLocation GetDefaultAvailabilityOriginCity()
        {
            if (HostSettings == null)
            {
                return null;
            }
            return Tracker.TrackDependency(
                TrackingDependencyTypes.UI.ToString(),
                "Smartpoint SDK: Get Default Availability Origin City",
                () => HostSettings.DefaultAvailabilityOriginCity);
        }

        public Gds GetGds()
        {
            // Has no null checks, unlike the host-settings reads.
            return Connection.ConnectionType.Gds;
        }

        public string GetAgencyAccountNumber()
        {
            return HostSettings?.CurrentAgencyInformation?.AgencyAccountNumber;
        }

        public string GetAgencyCurrency()
        {
            // Prefers the AAT currency code, falls back to the agency country's currency, and
            // returns null when both are missing.
            return HostSettings?.CurrentAgencyInformation?.AAAandAATInformation?.AatCurrency?.Code
                ?? HostSettings?.CurrentAgencyInformation?.Country?.Currency?.Code;
        }

        public HotelVendor CreateVendorProxy(string code)
        {
            return new HotelVendor(code);
        }

        public IataLocation CreateLocation(string code, LocationType locationType)
        {
            return new IataLocation(code, locationType);
        }
    }
}
