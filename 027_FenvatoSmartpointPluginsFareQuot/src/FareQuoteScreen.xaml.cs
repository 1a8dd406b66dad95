/*
 * Turns a list of terminal response lines into formatted WPF inlines inside FareQuoteLinesSpan,
 * building everything once in the constructor. Each line is handled in one of four ways: the
 * rebook prompt becomes a clickable FQBBK link, ")>" and ">" markers are dropped, lines holding a
 * SOM…TABSTOP field get hyperlinks that send that field as a host command, and anything else is
 * added as plain text. The click handlers send commands back through App.HostContainer for the
 * current terminal control.
 */
using System;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using System.Text.RegularExpressions;
using System.Collections.ObjectModel;

namespace Fenvato.Smartpoint.Plugins.FareQuoteDisplay
{
    public partial class FareQuoteScreen : SmartParagraph
    {
        /// <summary>
        /// Groups: 1 is text before SOM, 2 is SOM, 3 is the field text up to TABSTOP, 5 is TABSTOP,
        /// and 6 is the text after it up to the next SOM. Group 4 needs a TABSTOP, so a SOM with no
        /// TABSTOP after it does not match.
        /// </summary>
        private string commadPattern =
        @"([^" + App.HostContainer.SOM + @"]*)(" + App.HostContainer.SOM + @")([^" + App.HostContainer.TABSTOP + @"]*)((" + App.HostContainer.TABSTOP + @")([^" + App.HostContainer.SOM + @"]*))";

        private ReadOnlyCollection<string> TerminalResponse { get; set; }
        private string Command { get; set; }

        public FareQuoteScreen(ReadOnlyCollection<string> terminalResponse, string command)
        {
            InitializeComponent();
            Command = command;
            TerminalResponse = terminalResponse;
            // Both properties must be set before this call, since loading reads TerminalResponse.
            LoadTerminalResponse();
        }
        private void LoadTerminalResponse()
        {
            foreach (var line in TerminalResponse.ToList())
            {
                // The rebook check runs first, so that line is never tested against the command
                // pattern.
                if (CheckLineForFBQQKCode(line))
                {
                    AddFBQQKLink();
                }
                else if(line.Trim().Equals(")>", StringComparison.OrdinalIgnoreCase) ||
                    line.Trim().Equals(">", StringComparison.OrdinalIgnoreCase))
                {
                    // Skipped markers get no LineBreak or placeholder, so they leave no blank
                    // line.
                    continue;
                }
                else if (!ContainsCommand(line))
                {
                    FareQuoteLinesSpan.Inlines.Add(line);
                }
                else
                {
                    FareQuoteLinesSpan.Inlines.Add(CommandLine(line));
                }
                // Every kept line ends with a break and a SmartPlaceHolder.
                FareQuoteLinesSpan.Inlines.Add(new LineBreak());
                FareQuoteLinesSpan.Inlines.Add(new SmartPlaceHolder());
            }
        }
        private bool ContainsCommand(string line)
        {
            return Regex.IsMatch(line, commadPattern);
        }
        private Span CommandLine(string line)
        {
            Span span = new Span();
            var actionBrush = (SolidColorBrush)FindResource("ActionColor");
            var linkedRunStyle = (Style)FindResource("LinkedRun");
            Regex regex = new Regex(commadPattern);
            var matches = regex.Matches(line);
            if (matches.Count > 0)
            {
                foreach (Match match in matches)
                {
                    // Example: "ABC" SOM "FQD" TABSTOP " XYZ" gives plain "ABC", then SOM, then a
                    // link showing "FQD" TABSTOP " " with tag "FQD", then plain " XYZ".
                    var needNormalInsert = match.Groups[1].Value;
                    if (!string.IsNullOrEmpty(needNormalInsert))
                    {
                        var normalRun = new Run(needNormalInsert);
                        span.Inlines.Add(normalRun);
                    }
                    span.Inlines.Add(new Run(match.Groups[2].Value));
                    // Group 5 is a Group object, so String.Concat uses its ToString(), which
                    // returns the matched TABSTOP text.
                    var runText = String.Concat(match.Groups[3].Value, match.Groups[5], " ");
                    Hyperlink hyperlink = new Hyperlink(new SmartRunEditable(runText) { Style = linkedRunStyle });
                    hyperlink.Tag = match.Groups[3].Value;
                    hyperlink.TextDecorations = null;
                    hyperlink.Foreground = actionBrush;
                    hyperlink.Cursor = Cursors.Hand;

                    hyperlink.PreviewMouseLeftButtonDown += (object sender, MouseButtonEventArgs e) =>
                    {
                        var currentHyperlink = sender as Hyperlink;
                        if (currentHyperlink != null && currentHyperlink.IsEnabled)
                        {
                            // The link disables itself before sending, so later clicks on the same
                            // link send nothing more.
                            currentHyperlink.IsEnabled = false;
                            string tag = currentHyperlink.Tag as string;
                            // The command is first echoed to the terminal log, then sent to the
                            // host.
                            App.UIHelper.AddMessageInTerminal(tag, App.UIHelper.CurrentTEControl, false); //Terminal Command log
                            App.HostContainer.SendHostCommand(tag, App.UIHelper.CurrentTEControl, true);
                        }
                    };
                    span.Inlines.Add(hyperlink);
                    span.Inlines.Add(new Run(match.Groups[6].Value));
                }
            }
            return span;
        }
        private bool CheckLineForFBQQKCode(string line)
        {
            // Matches only a whole line holding the fixed rebook prompt, with optional trailing
            // whitespace and ignoring case.
            if (Regex.IsMatch(line, "^TO REBOOK ENTER >FQBBK·(\\s*)$", RegexOptions.IgnoreCase))
            {
                return true;
            }
            return false;
        }
        private void AddFBQQKLink()
        {
            FareQuoteLinesSpan.Inlines.Add("TO REBOOK ENTER >");
            // Rebuilds the prompt with FQBBK as a link, followed by an editable TABSTOP run.
            Hyperlink hyperLink = new Hyperlink(new SmartRun() { BoundText = "FQBBK", Style = (Style)FindResource("LinkedRun") });
            hyperLink.Style = (Style)FindResource("ActionLink");
            hyperLink.PreviewMouseLeftButtonDown += FBQQKLink_PreviewMouseLeftButtonDown;
            FareQuoteLinesSpan.Inlines.Add(hyperLink);
            FareQuoteLinesSpan.Inlines.Add(new SmartRunEditable(App.HostContainer.TABSTOP));
        }
        private void ShowFareComponents()
        {
            var returnValue = App.HostContainer.InvokePluginCommand("ShowFareComponents", null, null);
            // The host's reply is read through its "Success" entry; when that is false, an error
            // line is shown in the terminal.
            var success = (bool)returnValue["Success"];
            if (!success)
            {
                App.UIHelper.ShowMessageInTerminal("UNABLE TO DISPLAY FARE COMPONENTS", App.UIHelper.CurrentTEControl);
            }
        }
        #region Events
        private void FBQQKLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            App.HostContainer.SendHostCommand("FQBBK", App.UIHelper.CurrentTEControl, true);
        }
        private void DisplayRulesLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ShowFareComponents();
        }
        #endregion
    }
}
