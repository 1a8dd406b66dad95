/*
 * Parses a ticket display response into a paragraph of plain runs, with each flight coupon line
 * turned into a CouponLine carrying a fare basis link. The constructor runs LoadTerminalResponse,
 * then gives every coupon the fare construction text and the shared list of all coupons that the
 * fare search needs. It strips the fare basis links when no fare construction was found and
 * removes the back link unless it was asked for. The back link asks the host's "GetTicketCommand"
 * plugin command for the *HTE list and swaps it in for the screen's content.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text.RegularExpressions;
using System.Collections.ObjectModel;
using Fenvato.Smartpoint.Common;
using Fenvato.DesktopHelper;
using Fenvato.TravelData.Factory;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;
using System.Windows.Documents;

namespace Fenvato.Smartpoint.Plugins.TicketDisplay
{
    /// <summary>
    /// Interaction logic for TicketsDisplayScreen.xaml
    /// </summary>
    public partial class TicketDisplayScreen : SmartParagraph
    {
        public Collection<string> TerminalResponse { get; set; }
        public Collection<TicketCoupon> Coupons { get; set; }
        /// <summary>
        /// Holds one entry per parsed coupon, kept so their links can be removed after parsing.
        /// </summary>
        public Collection<CouponLine> CouponLines { get; set; }
        /// <summary>
        /// Stays null unless a fare construction line is found, and null makes the constructor
        /// remove every fare basis link.
        /// </summary>
        public string FareConstruction { get; set; }

        public TicketDisplayScreen(Collection<string> terminalResponse, bool showLink)
        {
            try
            {
                InitializeComponent();

                this.TerminalResponse = terminalResponse;
                this.Coupons = new Collection<TicketCoupon>();
                this.CouponLines = new Collection<CouponLine>();
                this.LoadTerminalResponse();

                // Update all tickets with the same fare construction
                foreach (TicketCoupon coupon in this.Coupons)
                {
                    coupon.FareConstruction = this.FareConstruction;
                    // All coupons share this one collection, which CouponLine hands to the fare
                    // construction parser.
                    coupon.AllCouponsInTicket = this.Coupons;
                }

                if (this.FareConstruction == null)
                {
                    foreach (CouponLine couponLine in this.CouponLines)
                    {
                        couponLine.RemoveLinkFromFareBasis();
                    }
                }

                // *HTE results that turn out to be a single ticket are built with showLink false.
                if (!showLink)
                {
                    this.SpanConten.Inlines.Remove(this.BackLink);
                }
            }
            catch (DesktopUserNotSignedOnException)
            {
                // These desktop exceptions are logged at verbose level and rethrown unchanged to
                // the caller.
                Tracing.LogVerbose("User not signed-on in [" + this.ToString() + "] in TicketDisplayScreen constructor.");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] in TicketDisplayScreen constructor.");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] in TicketDisplayScreen constructor.");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception is logged and shown, and construction still completes with
                // whatever content was added before the failure.
                Tracing.LogError(ex, ex.ToString());
                App.UIHelper.ShowMessageDialog(ex.Message);
            }
        }

        private void LoadTerminalResponse()
        {
            // Set once a FARE line is seen; only later non-coupon lines are tested as fare
            // construction lines.
            bool fareConstructionFound = false;
            for (int i = 0; i < this.TerminalResponse.Count; i++)
            {
                string line = this.TerminalResponse[i];
                if (line.Length > 3)
                {
                    TicketCoupon coupon = null;
                    string fcLine = string.Empty;

                    // The first four characters choose the handler. TKT:, PSEU and ISSU lines are
                    // shown only when their handler's pattern matches.
                    string firstPart = line.Substring(0, 4);
                    switch (firstPart)
                    {
                        case "TKT:":
                            this.ProcessTicketNumber(line);
                            break;
                        case "PSEU":
                            this.ProcessPlatingCarrier(line);
                            break;
                        case "ISSU":
                            this.ProcessIssueDate(line);
                            break;
                        case "FARE":
                            fareConstructionFound = true;
                            this.AddLine(line);
                            break;
                        default:
                            // Coupon displays the line itself, as a CouponLine or as plain text,
                            // so every default-branch line is shown exactly once.
                            coupon = this.Coupon(line);
                            if (fareConstructionFound && coupon == null)
                            {
                                fcLine = this.CheckForFareConstructionLine(line);
                            }
                            break;
                    }

                    // The index is saved because the look-ahead below moves i. Restoring it
                    // afterwards means each look-ahead line is still visited by the loop and shown
                    // on its own.
                    int tempLineNumber = i;

                    if (coupon != null)
                    {
                        i++;
                        // Only the line straight after a coupon is checked for not-valid-before
                        // and not-valid-after dates.
                        if (this.TerminalResponse.Count >= i + 1)
                        {
                            line = this.TerminalResponse[i];
                            if (this.CheckForValidityLine(line, coupon))
                            {
                                i--;
                            }
                        }

                        this.Coupons.Add(coupon);
                    }
                    else if (fcLine != string.Empty)
                    {
                        i++;
                        // Following lines are concatenated without separators until one starts
                        // with RLOC, EXCH or ORIG, or the response ends.
                        while (this.TerminalResponse.Count >= i + 1)
                        {
                            line = this.TerminalResponse[i];
                            if (line.StartsWith("RLOC") || line.StartsWith("EXCH") || line.StartsWith("ORIG"))
                            {
                                break;
                            }
                            else
                            {
                                fcLine += line;
                            }

                            i++;
                        }

                        // If a later line also matches the fare construction pattern, its text
                        // replaces this one.
                        this.FareConstruction = fcLine;
                    }

                    i = tempLineNumber;
                }
                else
                {
                    // Short lines are shown unless they are only the > prompt.
                    if (!line.Trim().Equals(">"))
                    {
                        this.AddLine(line);
                    }
                }

            }
        }


        private bool CheckForValidityLine(string line, TicketCoupon coupon)
        {
            bool isValidityLine = false;
            // Both parts are optional, so a blank line also matches and counts as a validity line
            // without setting any date. For NVB15JAN NVA15FEB, group 2 gives 15JAN as
            // NotValidBefore and group 4 gives 15FEB as NotValidAfter.
            string pattern = @"^\s*(NVB([0-9]{2}[a-zA-Z]{3})){0,1}\s*(NVA([0-9]{2}[a-zA-Z]{3})){0,1}\s*$";
            Regex re = new Regex(pattern);
            Match m = re.Match(line);
            if (m.Success)
            {
                isValidityLine = true;
                if (m.Groups[2] != null && m.Groups[2].Captures.Count > 0)
                {
                    coupon.NotValidBefore = m.Groups[2].Captures[0].Value ?? string.Empty;
                }

                if (m.Groups[4] != null && m.Groups[4].Captures.Count > 0)
                {
                    coupon.NotValidAfter = m.Groups[4].Captures[0].Value ?? string.Empty;
                }
            }

            return isValidityLine;
        }

        private string CheckForFareConstructionLine(string line)
        {
            string retValue = "";
            // Matches the start of a fare construction in any letter case. That is an optional FC
            // with a date, then a three-letter code followed by a space or parenthesis, then
            // optional Q amounts. Next come a two-character carrier code with an optional
            // bracketed pair and a second three-letter code, optionally after X/. For example, FC
            // 15JAN LON BA PAR 100.00 matches.
            string pattern = @"^(FC\s[0-9]{1,2}[a-zA-Z]{3}\s){0,1}([a-zA-Z]{3}(\s|\()){1}(Q([0-9]{1,}\.[0-9]{2}){1,}(\s){0,1}){0,1}(([a-zA-Z0-9]{2})(\([a-zA-Z]{2}\)){0,1}\s){1}((X/){0,1}([a-zA-Z]{3})(\s|\()){1}";
            Regex re = new Regex(pattern, RegexOptions.IgnoreCase);
            Match m = re.Match(line);
            if (m.Success)
            {
                // The whole line is returned, not just the matched prefix; an empty string means
                // no match.
                retValue = line;
            }

            return retValue;
        }

        private void ProcessTicketNumber(string line)
        {
            // Expects a number grouped as three, four and six digits, an optional dash suffix and
            // an uppercase name. A TKT: line in any other shape is not displayed.
            string pattern = @"^TKT:\s([0-9]{3}\s[0-9]{4}\s[0-9]{6})(-[0-9]{3}){0,1}\s*NAME:\s([A-Z/\s]*)\s*$";
            Regex re = new Regex(pattern);
            Match m = re.Match(line);
            if (m.Success)
            {
                this.AddLine(line);

                string ticketNumber = m.Groups[1].Captures[0].Value;
                if (m.Groups[2].Captures.Count > 0)
                {
                    string status = m.Groups[2].Captures[0].Value;
                }

                string name = m.Groups[3].Captures[0].Value;
            }
        }

        private void ProcessPlatingCarrier(string line)
        {
            // As with the ticket line, this line is displayed only when the pattern matches.
            string pattern = @"^PSEUDO:(.*)PLATING\sCARRIER:\s([a-zA-Z0-9]{2})(.*)IATA:\s([0-9]*)\s*$";
            Regex re = new Regex(pattern);
            Match m = re.Match(line);
            if (m.Success)
            {
                this.AddLine(line);
                string carrier = m.Groups[2].Captures[0].Value;
                string iata = m.Groups[4].Captures[0].Value;
            }
        }

        private void ProcessIssueDate(string line)
        {
            // An ISSU line is displayed only when it starts with ISSUED: and a date of two digits,
            // three letters and two digits.
            string pattern = @"^ISSUED:\s([0-9]{2}[a-zA-Z]{3}[0-9]{2}).*$";
            Regex re = new Regex(pattern);
            Match m = re.Match(line);
            if (m.Success)
            {
                this.AddLine(line);
                string issueDate = m.Groups[1].Captures[0].Value;
            }
        }

        private TicketCoupon Coupon(string line)
        {
            TicketCoupon retValue = null;
            // Fields in order are status, two-character vendor code, flight number, one-letter
            // class, day and month, and origin and destination written together as six letters.
            // They are followed by an optional time, a two-letter flight status, the fare basis
            // and the coupon number. When the time is absent, the whitespace around it still needs
            // at least two characters.
            string pattern = @"^\s*([a-zA-Z]{1,4})\s+([a-zA-Z0-9]{2})\s+([0-9]{1,4})\s+([a-zA-Z]{1})\s+([0-9]{2}[a-zA-Z]{3})\s+([a-zA-Z]{3})([a-zA-Z]{3})\s+([0-9]{3,4}[AP]{0,1}){0,1}\s+([a-zA-Z]{2})\s+([a-zA-Z0-9/]{1,20})\s+([0-9]{1,2})\s*$";
            Regex re = new Regex(pattern);
            Match m = re.Match(line);
            if (m.Success)
            {
                retValue = new TicketCoupon();
                retValue.Status = m.Groups[1].Captures[0].Value;
                retValue.VendorCode = m.Groups[2].Captures[0].Value;
                retValue.FlightNumber = m.Groups[3].Captures[0].Value;
                retValue.BookingClass = m.Groups[4].Captures[0].Value;
                retValue.StartDate = m.Groups[5].Captures[0].Value;
                retValue.StartAirportCode = m.Groups[6].Captures[0].Value;
                retValue.EndAirportCode = m.Groups[7].Captures[0].Value;
                // Group 8 is optional, so Value is read directly and is empty when no time was
                // given, where Captures[0] would not exist.
                retValue.StartTime = m.Groups[8].Value;
                retValue.FlightStatus = m.Groups[9].Captures[0].Value;
                retValue.FareBasis = m.Groups[10].Captures[0].Value;
                retValue.CouponNumber = m.Groups[11].Captures[0].Value;
                // Validity dates start empty and are filled only if the next line is a validity
                // line.
                retValue.NotValidAfter = string.Empty;
                retValue.NotValidBefore = string.Empty;

                CouponLine cl = new CouponLine(retValue);
                this.CouponLines.Add(cl);
                this.TicketLinesSpan. Inlines.Add(cl);
                this.TicketLinesSpan.Inlines.Add(new LineBreak());

                string theStatus = m.Groups[1].Captures[0].Value;
            }
            else
            {
                // A non-coupon line is still displayed here, so the caller never adds it again.
                this.AddLine(line);
            }

            return retValue;
        }

        private void AddLine(string line)
        {
            SmartRun run = new SmartRun();
            run.BoundText = line;
            this.TicketLinesSpan.Inlines.Add(run);
            this.TicketLinesSpan.Inlines.Add(new LineBreak());
        }

        private void BackLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                CommunicationFactory communication = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                string command = "*HTE";
                Dictionary<string, object> Parameters = new Dictionary<string, object>();
                Dictionary<string, object> ResultParameters = new Dictionary<string, object>();

                Parameters.Add("Command", command);
                // For *HTE, GetTicketCommand returns either a list or a single ticket without a
                // back link, and that span replaces this screen's whole content.
                ResultParameters = App.HostContainer.InvokePluginCommand("GetTicketCommand", Parameters, null);
                this.SpanConten.Inlines.Clear();
                this.SpanConten.Inlines.Add((Span)ResultParameters["Span"]);
            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, ex.ToString());
                App.UIHelper.ShowMessageDialog(ex.Message);
            }
        }
    }
}
