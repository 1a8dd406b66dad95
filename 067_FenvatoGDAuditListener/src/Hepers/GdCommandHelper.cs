/*
 * Listens on a TCP message bus for terminal-entry, GUI-closed and booking messages, and hands each
 * one to a matching handler through the dispatcher. Host commands go through a terminal emulation
 * COM object created for each call, and its XML reply is read as LINE elements. The booking
 * handler pages through an itinerary display with repeated MD entries and merges pages that
 * overlap. It then splits the last hotel row into separate lines for the terminal window. The
 * static helpers classify and normalise search entries without touching COM.
 */
using DravaLin;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Fenvato.Core.Services;
using Fenvato.MessageExchange;
using Fenvato.MessageExchange.MessageTypes;

namespace Fenvato.GDAudit.Listener.Hepers
{
    public partial class GdCommandHelper
    {
        private readonly MessageBus tcpMbus;
        private readonly ILoggingService loggingService;
        private readonly StaDispatcher dispatcher;

        public GdCommandHelper(MessageBus tcpMbus, StaDispatcher dispatcher, ILoggingService loggingService)
        {
            this.tcpMbus = tcpMbus;
            this.loggingService = loggingService;
            this.dispatcher = dispatcher;
            // Each callback only queues the message with BeginInvoke, so the handler and its COM
            // calls run through the dispatcher rather than inside the bus callback.
            this.tcpMbus.Subscribe<GdShowTerminalEntryMessage>(delegate (GdShowTerminalEntryMessage message)
            {
                this.dispatcher.BeginInvoke(MessageHandler, message);
            });
            this.tcpMbus.Subscribe<TmcGuiHasBeenClosedMessage>(delegate (TmcGuiHasBeenClosedMessage message)
            {
                this.dispatcher.BeginInvoke(MessageHandler, message);
            });
            this.tcpMbus.Subscribe<GdBookingMessage>(delegate (GdBookingMessage message)
            {
                this.dispatcher.BeginInvoke(MessageHandler, message);
            });
        }

        /// <summary>
        /// iBeacon has no restriction on calling any gds commands, this command was added to prevent the listener processing unsolicited messages for a HOA, or a HOC.
        /// </summary>
        public static bool IsSupportedSearchCommand(string entry)
        {
            // Null or whitespace entries return false. Case is ignored, so "hoa" or "/2|hoa" also
            // count.
            return IsSupportedHoaCommand(entry) || IsSupportedHocCommand(entry);
        }

        /// <summary>
        /// Core library has started using | (vertical bar) instead of + (plus sign) with list responses
        /// To make less intervention with GDL, we convert entry command that is passed to Listner tp + sign.
        /// Should this change the library will be updated and then handled there.
        /// </summary>
        public static string ConvertVerticalBarToPlus(string entry)
        {
            // Null, empty or whitespace input is returned as it is.
            if (string.IsNullOrWhiteSpace(entry))
            {
                return entry;
            }

            // The pattern is anchored at the start, so at most one bar changes, and only one
            // directly after a leading slash and digits. For example "/2|HOA|X" becomes
            // "/2+HOA|X", while "HOA|X" is left alone.
            return Regex.Replace(entry, @"(^/\d{1,})(\|)", "$1+", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        }

        public void ShowResponseMessageOnTerminalWindow(string text, int? windowId, bool clearWindow = false)
        {
            // Frames the text with angle brackets at both the start and the end, and optionally
            // clears the target window first.
            ShowMessageOnTerminalWindow(new GdTerminalWindowMessageSettings
            {
                Entry = text,
                AngleBracketAtTheStart = true,
                AngleBracketAtTheEnd = true,
                WindowId = windowId,
                ClearWindowBeforeShow = clearWindow
            });
        }

        public void UnlockCurrentPartition()
        {
            try
            {
                // The nested using blocks release the screen buffer before the partition. A null
                // partition or buffer skips the reset, and any failure is logged, not rethrown.
                using (ComHelper<Viewpoint.IPartition> partition = ViewpointInterfaces.GetVisiblePartition())
                {
                    using (ComHelper<Viewpoint.IScreenBuffer> screen = new ComHelper<Viewpoint.IScreenBuffer>(partition.Instance?.screenBuffer))
                    {
                        screen.Instance?.ResetKeyboard();
                    }
                }
            }
            catch (Exception ex)
            {
                loggingService?.LogError(new Exception("UnlockCurrentPartition: " + ex.Message));
            }
        }

        /// <summary>
        /// Check if the command is HOA.
        /// Supports a HOA with special chars as first 
        /// character and also within multi entry placement
        /// in efficent entry list
        /// </summary>
        private static bool IsSupportedHoaCommand(string entry)
        {
            // Matches entries that start with HOA, or a numbered list entry such as "/3+HOA" or
            // "/3|HOA". "XHOA" does not match.
            return !string.IsNullOrWhiteSpace(entry) &&
                   Regex.IsMatch(entry, "^HOA|^/\\d{1,}(\\+|\\|)HOA", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        }

        /// <summary>
        /// Check if the command is HOC.
        /// </summary>
        private static bool IsSupportedHocCommand(string entry)
        {
            // Any entry that begins with HOC, in any case, matches. The trailing .* adds nothing
            // to the test.
            return !string.IsNullOrWhiteSpace(entry) &&
                   Regex.IsMatch(entry, @"^HOC.*", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        }

        /// <summary>
        /// Pads msg with spaces up to maxLength. The padding goes before the last "\r&gt;" prompt
        /// when that prompt sits past index 0, otherwise at the end. For example "AB\r&gt;" with
        /// maxLength 6 gives "AB  \r&gt;". A message already at or over maxLength is returned
        /// unchanged.
        /// </summary>
        private string FillWithSpaces(string msg, int maxLength)
        {
            if (msg.Length < maxLength)
            {
                char[] padding;
                int promptIndex;

                padding = new char[maxLength - msg.Length];
                for (int i = 0; i < padding.Length; i++)
                {
                    padding[i] = ' ';
                }
                promptIndex = msg.LastIndexOf("\r>");
                msg = ((promptIndex <= 0) ? (msg + new string(padding)) : msg.Insert(promptIndex, new string(padding)));
            }
            return msg;
        }

        /// <summary>
        /// Sends cmd as a CDATA FORMAT entry and joins the text of every LINE element with "\r", so
        /// lines "A" and "B" give "A\rB". Any failure is logged and yields an empty string. This
        /// includes a reply with no LINE elements, where Aggregate throws.
        /// </summary>
        private string MakeEntry(string cmd)
        {
            string s = string.Empty;
            try
            {
                using (ComHelper<DravaLin.ITerminalEmulation> terminalEmulation = new ComHelper<DravaLin.ITerminalEmulation>(progID: "Dat32com.TerminalEmulation"))
                {
                    terminalEmulation.Instance?.MakeEntry("<FORMAT><![CDATA[" + cmd + "]]></FORMAT>");

                    string responseXml = terminalEmulation.Instance?.ResponseXML;
                    // A null XmlResolver stops the parser from fetching external DTDs or entities
                    // that the reply refers to.
                    XmlDocument xmlDocument = new XmlDocument
                    {
                        XmlResolver = null
                    };
                    xmlDocument.LoadXml(responseXml);
                    s = xmlDocument.GetElementsByTagName("LINE").Cast<XmlNode>().Select((XmlNode node) => node.InnerText).Aggregate((string x, string y) => x + "\r" + y);

                    // Close runs before the using block releases the COM reference. If an earlier
                    // step throws, only the release happens.
                    CloseTerminalEmulation(terminalEmulation.Instance);
                }
            }
            catch (Exception ex)
            {
                loggingService?.LogError(new Exception("MakeEntry: " + ex.Message));
            }
            return s;
        }

        /// <summary>
        /// Does the same exchange as MakeEntry but returns the whole reply document. On any failure
        /// it returns null, so a caller that reads from the result gets a NullReferenceException.
        /// </summary>
        private XmlDocument MakeEntryXml(string cmd)
        {
            XmlDocument xmlDocument = null;
            try
            {
                using (ComHelper<ITerminalEmulation> terminalEmulation = new ComHelper<ITerminalEmulation>(progID: "Dat32com.TerminalEmulation"))
                {
                    terminalEmulation.Instance?.MakeEntry("<FORMAT><![CDATA[" + cmd + "]]></FORMAT>");
                    string responseXml = terminalEmulation.Instance?.ResponseXML;
                    xmlDocument = new XmlDocument();
                    xmlDocument.XmlResolver = null;
                    xmlDocument.LoadXml(responseXml);

                    CloseTerminalEmulation(terminalEmulation.Instance);
                }
            }
            catch (Exception ex)
            {
                loggingService?.LogError(new Exception("MakeEntryXml: " + ex.Message));
            }
            return xmlDocument;
        }

        private void MessageHandler(GdBookingMessage msg)
        {
            try
            {
                loggingService?.LogInfo("Hotel Retail interface booking!");

                // The itinerary display "*IH" comes first. A null document here throws, and the
                // catch at the end logs it.
                var hoaResult = MakeEntryXml("*IH").GetElementsByTagName("LINE").Cast<XmlNode>().Select(x => x?.InnerText).ToList();

                // A "NO ITIN" line means there is nothing to page, so the raw lines are shown as
                // they are.
                bool containsError = hoaResult.Exists(x => x.Contains("NO ITIN"));

                List<string> lines = hoaResult;
                if (!containsError)
                {
                    // A final ")" line marks that more output follows. The last line is removed
                    // whether or not it is that marker.
                    bool areThereMore = hoaResult.Last().Equals(")");

                    hoaResult.RemoveAt(hoaResult.Count() - 1);

                    // Paging is capped at 100 MD entries, so a reply that keeps ending in ")"
                    // cannot loop forever.
                    var secureCounter = 0;

                    while (areThereMore)
                    {
                        // Each MD entry fetches the next page, and that page's own last line is
                        // stripped the same way.
                        var mdResult = MakeEntryXml("MD").GetElementsByTagName("LINE").Cast<XmlNode>().Select(x => x?.InnerText).ToList();

                        areThereMore = mdResult.Last().Equals(")");

                        mdResult.RemoveAt(mdResult.Count() - 1);

                        // A page that contains "INVLD" ends paging, and none of its lines are
                        // merged.
                        if (mdResult.Any(x => x.Contains("INVLD")))
                        {
                            areThereMore = false;
                            break;
                        }

                        // A page can repeat lines from the end of what is already held, so only
                        // the lines after the overlap are appended.
                        var hohItems = GetOnlyNewLines(hoaResult, mdResult);
                        hoaResult.AddRange(hohItems);

                        secureCounter++;

                        if (secureCounter >= 100)
                        {
                            areThereMore = false;
                            break;
                        }
                    }

                    // Finds the last line with an HHL segment such as " 2 HHL ": a non-digit, up
                    // to two digits, then whitespace on both sides of HHL. If nothing matches, the
                    // index is -1 and Skip(-1) keeps every line.
                    var lastHHL = hoaResult.FindLastIndex(x => Regex.IsMatch(x, @"[^\d]\d{0,2}\sHHL\s"));

                    var filteredItems = hoaResult.Skip(lastHHL);

                    // Takes lines from that HHL line up to and including the first one that ends
                    // in " *", and joins them with no separator. For example "A", "B *", "C" gives
                    // "AB". The flag is updated after each test, so the line ending in " *" is
                    // still taken.
                    bool isPreviousEndsWithAsterix = false;
                    var lastHotelRow = filteredItems
                        .TakeWhile(x =>
                        {
                            bool isTrue = !isPreviousEndsWithAsterix;
                            isPreviousEndsWithAsterix = x.EndsWith(" *");
                            return isTrue;
                        })
                        .Aggregate((x, y) => (x + y));

                    // Each alternative takes a /NM-, /RG-, /AT- or /CF- segment lazily up to the
                    // next "/" or " *", without consuming it. For example "/NM-SMITH/RG-A1 *"
                    // yields "/NM-SMITH" and "/RG-A1".
                    var linePattern = @"/NM-.+?((?=/)|(?=\s\*))|/RG-.+?((?=/)|(?=\s\*))|/AT-.+?((?=/)|(?=\s\*))|/CF-.+?((?=/)|(?=\s\*))";

                    var dataItems = Regex.Matches(lastHotelRow, linePattern, RegexOptions.IgnoreCase)
                        .Cast<Match>()
                        .Select(m => m.Value);

                    // Removing those segments leaves the rest of the row, so "xx/NM-SMITH/RG-A1 *"
                    // becomes "xx *".
                    string lastHotelGdRow = Regex.Replace(lastHotelRow, linePattern, string.Empty);

                    // The output order is the remaining row, then each extracted segment on its
                    // own line, then the message's success text with spaces trimmed.
                    lines = new List<string>();
                    lines.Add(lastHotelGdRow);
                    lines.AddRange(dataItems);
                    lines.Add(msg.SuccessMessage.Trim(' '));
                }

                // The lines are joined with "\r" and sent to the message's window, with settings
                // that ask for it to be activated and cleared first.
                string entry = lines.Aggregate((x, y) => x + "\r" + y);

                ShowMessageOnTerminalWindow(new GdTerminalWindowMessageSettings
                {
                    Entry = entry,
                    WindowId = msg.WindowId,
                    ActivateWindow = true,
                    ClearWindowBeforeShow = true,
                    AngleBracketAtTheEnd = true
                });
            }
            catch (Exception ex)
            {
                loggingService?.LogError(new Exception("GdBookingMessage: " + ex.Message));
            }
        }

        /// <summary>
        /// Finds the longest tail of first that equals the head of second, and returns the rest of
        /// second. For example, with first [a,b,c,d] and second [c,d,e], [b,c,d] vs [c,d,e] fails
        /// and [c,d] vs [c,d] matches, so [e] is returned. With no overlap, shiftedSecond shrinks
        /// to empty and all of second comes back.
        /// </summary>
        private IEnumerable<string> GetOnlyNewLines(IEnumerable<string> first, IEnumerable<string> second)
        {
            int secondLength = second.Count();
            int firstLength = first.Count();

            // A shorter first is left-padded with empty strings, so the tail comparison starts at
            // equal lengths.
            if (firstLength < secondLength)
            {
                var lh = Enumerable.Repeat(string.Empty, secondLength - firstLength).ToList();
                lh.AddRange(first);
                first = lh;
                firstLength = secondLength;
            }

            int firstStartingPosition = firstLength - secondLength;

            var shiftedFirst = first.Skip(firstStartingPosition);

            var shiftedSecond = second;

            for (int i = secondLength; i > 0; i--)
            {
                if (shiftedFirst.SequenceEqual(shiftedSecond))
                {
                    break;
                }

                shiftedFirst = shiftedFirst.Skip(1);
                int temp = shiftedSecond.Count();
                temp = temp > 1 ? temp -= 1 : 0;
                shiftedSecond = shiftedSecond.Take(temp);
            }

            return second.Skip(shiftedSecond.Count());
        }

        private void MessageHandler(TmcGuiHasBeenClosedMessage msg)
        {
            loggingService?.LogInfo("Hotel Retail Interface Has Been Closed!");
        }

        private void MessageHandler(GdShowTerminalEntryMessage msg)
        {
            // Passes the entry text to the given window, with no other settings set.
            ShowMessageOnTerminalWindow(new GdTerminalWindowMessageSettings
            {
                Entry = msg.TerminalEntry,
                WindowId = msg.WindowId
            });
        }

        /// <summary>
        /// Failures from Close are swallowed, so a reply that was already parsed still reaches the
        /// caller and nothing is logged.
        /// </summary>
        private void CloseTerminalEmulation(ITerminalEmulation terminalEmulation)
        {
            try
            {
                terminalEmulation?.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
