/*
 * Records a terminal command entry with its prepopulated flag, masking long digit runs first.
 * TryToMaskPotentialCreditCardNumbers finds each run of 12 or more digits and, via StringReplace,
 * replaces all but its first four digits with asterisks. No measurements are produced, and the
 * stopwatch is not read here.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;

using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Tracking.Dimentions;
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Events
{
    public class TerminalCommandEventTracking : IEventTracking
    {
        /// <summary>
        /// Matches any run of at least twelve consecutive digits, taking the whole run greedily.
        /// </summary>
        private static readonly Regex potentialCreditCardNumberPattern =
            new Regex(@"\d{12}\d*", RegexOptions.Compiled);

        public TerminalCommandEventTracking()
        {
            WatchTimer = Stopwatch.StartNew();
            ProviderType = ProviderType.NotAvailable;
        }

        public TerminalCommandEventTracking(string terminalEntry, bool isPrepopulatedCommand)
            : this()
        {
            TerminalEntry = terminalEntry;
            IsPrepopulatedCommand = isPrepopulatedCommand;
        }

        public string EventName => "Manual Terminal Entries";

        public Stopwatch WatchTimer { get; }
        public ISearchParameters SearchParameters { get; set; }

        public ProviderType ProviderType { get; set; }

        public string TerminalEntry { get; set; }
        public bool IsPrepopulatedCommand { get; set; }

        public DynamicTelemetryData GenerateTrackingObject(IEnumerable<string> errorMessages = null)
        {
            var dimension = new TerminalCommandDimentions
            {
                TerminalEntry = TryToMaskPotentialCreditCardNumbers(TerminalEntry),
                PrepopulatedCommand = IsPrepopulatedCommand
            };

            return new DynamicTelemetryData(dimension, null);
        }

        public List<DynamicTelemetryData> GenerateMultiTrackingObject(
                            IEnumerable<string> errorMessages = null)
        {
            return null;
        }

        public void Restart()
        {
            WatchTimer.Restart();
        }

        private static string TryToMaskPotentialCreditCardNumbers(string trackingContent)
        {
            // We are trying to avoid Credit Cards in tracking data
            // by simple scenerio #00000000000000
            try
            {
                // Search offset for the next match; masking keeps the string length unchanged, so
                // offsets from the original text stay valid. For "FP1234567890123456" the run
                // starts at 2 and its last twelve digits become asterisks from index 6, giving
                // "FP1234************". The offset then moves to 18.
                int startRemoveCCPosition = 0;
                foreach (Match cardNumber in potentialCreditCardNumberPattern.Matches(trackingContent))
                {
                    // Locates this run in the current text from the offset, so a repeated run is
                    // matched at its own later position.
                    int startOverallCCPosition = trackingContent.IndexOf(cardNumber.Value, startRemoveCCPosition);

                    string serialNumberChunk = cardNumber.Value.Remove(0, 4);
                    string maskedChunk = new string(new char[serialNumberChunk.Length].Select(c => '*').ToArray());

                    trackingContent = 
                            StringReplace(trackingContent, serialNumberChunk, maskedChunk, startOverallCCPosition + 4);
                    startRemoveCCPosition = startOverallCCPosition + cardNumber.Value.Length;
                }

                return trackingContent;
            }
            catch
            {
                // Any exception, such as Matches throwing on a null entry, returns the text as
                // masked so far instead of failing the tracking.
                return trackingContent;
            }
        }

        /// <summary>
        /// Replaces the first match of oldValue at or after startingIndex, ignoring case; null or
        /// empty content, or no match, returns content unchanged.
        /// </summary>
        private static string StringReplace(string content, string oldValue, string newValue, int startingIndex)
        {
            if (string.IsNullOrEmpty(content))
            {
                return content;
            }

            int pos = content.IndexOf(oldValue, startingIndex, StringComparison.InvariantCultureIgnoreCase);
            if (pos < 0)
            {
                return content;
            }

            if (pos == 0)
            {
                return newValue + content.Remove(0, oldValue.Length);
            }

            return content.Substring(0, pos) +
                    newValue + content.Substring(pos + oldValue.Length);
        }
    }
}
