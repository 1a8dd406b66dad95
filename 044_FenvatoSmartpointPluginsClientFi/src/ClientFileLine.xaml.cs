using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Fenvato.TravelData;
using System.Text.RegularExpressions;
using Fenvato.Smartpoint.Common;

namespace Fenvato.Smartpoint.Plugins.ClientFile
{
    /// <summary>
    /// Displays a Span that contains a ClientFileLine object
    /// </summary>
    public partial class ClientFileLine : Span
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ClientFileLine class
        /// </summary>
        /// <param name="line">The instance of the <see cref="Fenvato.TravelData.ClientFileLine">ClientFileLine</see> class,
        /// which is the data model for the control being instantiated</param>
        /// <param name="showLineNumbers">Indicates whether to show the line numbers</param>
        public ClientFileLine(Fenvato.TravelData.ClientFileLine line, bool showLineNumbers)
        {
            // This must run first, so LinePrefix, SeparatorSlash and TextSpan exist before they
            // are cleared or filled.
            InitializeComponent();

            // Set the data model.
            ClientLine = line;

            // Set the data context for the page so that the text binding properties of the controls
            // will be picking up fields from the page instance.
            this.DataContext = this;

            // Show/hide the line numbers as specified.
            if (!showLineNumbers)
            {
                // Clear the inlines from the LinePrefix span
                LinePrefix.Inlines.Clear();
            }

            // Load the text.
            LoadText();

            //removes the '¶' that appears after the end of server transmission, e.g ENTER OUR META NAME \n NAME REMARK SIGN...
            if (ClientLine.MoveIndicator == ClientFileMoveIndicator.BlankLine && String.IsNullOrEmpty(ClientLine.Text))
            {
                // A blank line with no text shows only its indicator, without the trailing slash.
                LinePrefix.Inlines.Remove(SeparatorSlash);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets an instance of the <see cref="Fenvato.TravelData.ClientFileLine">ClientFileLine</see>
        /// class, for which this control is a UI representation.
        /// </summary>
        public Fenvato.TravelData.ClientFileLine ClientLine { get; private set; }

        /// <summary>
        /// Gets a message indicator that reveals if the line will remain in the cryptic message list after the scroll event
        /// </summary>
        public string MoveIndicator
        {
            get
            {
                string moveIndicator = string.Empty;
                // This matches on the enum member name, so renaming a ClientFileMoveIndicator
                // member makes it fall to the empty default.
                switch (ClientLine.MoveIndicator.ToString())
                {
                    case "AlwaysMove":
                        moveIndicator = "Y";
                        break;
                    case "NeverMove":
                        moveIndicator = "N";
                        break;
                    case "UnknownOther":
                        moveIndicator = "R";
                        break;
                    case "OptionallyMove":
                        moveIndicator = "O";
                        break;
                    case "BlankLine":
                        moveIndicator = "B";
                        break;
                    default:
                        moveIndicator = string.Empty;
                        break;
                }

                return moveIndicator;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Loads text into the ClientFileLine.TextSpan control.
        /// </summary>
        /// <remarks>
        /// The goal of this method is to turn any text found in Cryptic comments
        /// (comments in formats >CEN, >ERR, etc.) into a blue, underlined string that
        /// the user can click on to fire the input command into the teDisplay control.
        /// In order to accomplish the task at hand, a regular expression has been
        /// crafted to locate the capitalized text inbetween the list symbol and list
        /// terminator (>GPP~U10468~). The problematic portion of Elsavan's symbology
        /// is the at sign (@). As Elsavan attempts to transmit the list command
        /// >GPP~U10468~, the command goes "through" dollar sign, at, etc until the
        /// terminator is hit. In order to combat this, the regex code looks ahead
        /// and grabs all of the input between < or > and ~ and passes it to a capture.
        /// The captured string is the "stop at entry" as defined in Regex.Match looks.
        /// </remarks>
        private void LoadText()
        {
            // A null text is treated as empty, so the Replace calls and the regex matching below
            // never see null.
            string quoteText = ClientLine.Text != null ? ClientLine.Text : string.Empty;
            GdConnection elsavandGDSConnection = App.UIHelper.CurrentTEControl.Connection.ConnectionType as GdConnection;
            // Both substitutions run before matching, so the patterns see the replaced characters.
            // "+" is one of the leading symbols of the first pattern, so a "|" turned into "+"
            // still starts a link.
            if (elsavandGDSConnection != null && elsavandGDSConnection.ConnectionName.ApolloElsavanMode)
            {
                quoteText = quoteText.Replace("|", "+");
            }
            if (App.UIHelper.CurrentTEControl.IsApolloSpecialCharactersModeEnabled)
            {
                quoteText = quoteText.Replace("@", "¤");
            }

            // Create the expression that indicates that the line starts
            // with a cryptic (>) and ends with a tilde (>A~).
            Regex regex = new Regex("([>\\|\\+])(([^>~·]+)(~|·))+", RegexOptions.IgnoreCase);
            // Create the expression that indicates that the line starts
            // with a cryptic (>) and ends with a string ($).
            Regex regex2 = new Regex("([>])(([^>~·]+)($))+", RegexOptions.IgnoreCase);
            // Create the expression that indicates that the line starts
            // with a string (^) and ends with a Tilde (~A).
            Regex regex3 = new Regex("(^)(([^>~·]+)(~|·))+", RegexOptions.IgnoreCase);

            // The three patterns are tried in order and the first that succeeds wins. NextMatch
            // below continues with that same pattern only, never with the others.
            Match match = regex.Match(quoteText);

            if (!match.Success)
            {
                match = regex2.Match(quoteText);

                if (!match.Success)
                {
                    match = regex3.Match(quoteText);
                }
            }

            // Determine whether the line is formatted as a cryptic line.
            if (match.Success)
            {
                // Total characters already cut from the front of quoteText. match.Index counts
                // from the unshortened text, so subtracting this gives the position in what is
                // left. Example with "AB>X~CD>Y~": the first match is at 2 with length 3, so "AB"
                // is taken and 5 characters are cut. The second match is at 7, and 7 - 5 = 2, so
                // "CD" is taken next.
                int charactersProcessed = 0;
                while (match.Success)
                {
                    // Find any text that precedes the cryptic header symbol '>'.
                    // Replacing it with specially written code for '+'
                    //     that is really a '>'
                    string before = quoteText.Substring(0, match.Index - charactersProcessed);
                    string foundSymbol = match.Groups[1].ToString(); // >

                    // Add the display text.
                    TextSpan.Inlines.Add(before + foundSymbol);

                    // Grab the command within the cryptic header.
                    foreach (Capture c in match.Groups[3].Captures)
                    {
                        // Leading whitespace is added as plain text, so it is neither underlined
                        // nor sent with the command.
                        Match matchSpaces = Regex.Match(c.ToString(), @"^\s+");
                        if (matchSpaces.Success)
                        {
                            TextSpan.Inlines.Add(matchSpaces.ToString());
                        }

                        string crypticEntry = c.ToString().TrimStart();
                        // The group already excludes the "~" or "·" terminator. A trailing tab
                        // stop is cut by one character, so this assumes TABSTOP is a single
                        // character.
                        if (crypticEntry.EndsWith(App.HostContainer.TABSTOP, System.StringComparison.InvariantCulture))
                        {
                            crypticEntry = crypticEntry.Substring(0, crypticEntry.Length - 1);
                        }

                        Hyperlink link = GetLink(crypticEntry);
                        TextSpan.Inlines.Add(link);

                        // Every link is followed by a tab-stop run, standing in for the terminator
                        // that the capture dropped.
                        TextSpan.Inlines.Add(new SmartRunEditable(App.HostContainer.TABSTOP));
                    }

                    int totalCharactersProcessed = before.Length + match.Length;
                    quoteText = quoteText.Substring(totalCharactersProcessed);
                    charactersProcessed += totalCharactersProcessed;

                    match = match.NextMatch();
                }

                // Text after the last match is shown as plain text.
                if (quoteText.Length > 0)
                {
                    // Add the display text.
                    TextSpan.Inlines.Add(quoteText);
                }
            }
            else
            {
                // Add the display text.
                TextSpan.Inlines.Add(quoteText);
            }
        }

        /// <summary>
        /// Gets an Hyperlink instance to display in the Quote Overview
        /// </summary>
        /// <param name="crypticEntry"></param>
        /// <returns></returns>
        private Hyperlink GetLink(string crypticEntry)
        {
            Hyperlink link = new Hyperlink();
            // FindResource throws if no "ActionLink" style is found up the resource tree.
            link.Style = (Style)FindResource("ActionLink");
            link.Tag = crypticEntry;
            link.MouseLeftButtonDown += new MouseButtonEventHandler(link_MouseLeftButtonDown);

            SmartRun run = new SmartRun();
            run.BoundText = crypticEntry;
            run.Style = (Style)FindResource("LinkedRun");

            link.Inlines.Add(run);

            return link;
        }

        /// <summary>
        /// Event fired by the hyperlink for a cryptic entry.  Sends that cryptic entry to the terminal
        /// </summary>
        /// <param name="sender">The associated Hyperlink</param>
        /// <param name="e">The event arguments</param>
        private void link_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Hyperlink link = (Hyperlink)sender;
            // Tag holds the command as shown in the link, without leading whitespace or a trailing
            // tab stop.
            string keyInformation = (string)link.Tag;

            // Send the cryptic entry.
            App.HostContainer.SendHostCommand(keyInformation, App.UIHelper.CurrentTEControl, true);
        }

        #endregion
    }
}
