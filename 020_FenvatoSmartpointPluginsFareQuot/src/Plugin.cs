/*
 * Records the last best buy fare quote entry typed in each terminal window and replays it when a
 * later entry needs it. OnTerminalPreSend checks every outgoing entry. A best buy request is
 * stored with a branded fare modifier appended, and confirmation and additional-service entries
 * call ResendFareQuoteEntry. Any other entry drops the stored request for that window. Stored
 * entries live in one dictionary keyed by the terminal Guid string, and clearing the screen
 * empties it for every terminal. For connections other than Gds.Apollo,
 * OnReceiveResponseInTeControl also hooks the rules link of a fare quote response so that a click
 * resends the stored entry before the link's own command runs.
 */
using Microsoft.Expression.Interactivity.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interactivity;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.FareQuoteRecorder
{
    [SmartPointPlugin(Id = "{B4A75BCD-88DD-4141-8F8F-611BFD0596C5}",
        Organisation = "{0613EB37-52BB-4B9E-9F8A-1447CA70634D}",
        Developer = "Alex Sample",
        Company = "Fenvato",
        Description = "FareQuote recorder.",
        Version = "1.0",
        Build = "1")]
    public partial class Plugin : HostPlugin
    {
        /// <summary>
        /// Best buy entries. FQBB, $BB and $BB0 are matched with StartsWith and FO only with
        /// Equals, so FQBBK, FQBB/DASO and $BBQ01 also count as best buy traffic before being
        /// checked again as follow-ups.
        /// </summary>
        private const string BestBuyElsavanEntry = "FQBB";
        private const string BestBuyApolloEntry = "$BB";
        private const string BestBuyRebookApolloEntry = "$BB0";
        private const string BestBuyConfirmationElsavanEntry = "FQBBK";
        private const string BestBuyConfirmationApolloEntry = "$BBQ01";
        private const string BestBuyAdditionalServiceElsavanEntry = "FQBB/DASO";
        private const string BestBuyAdditionalElsavanEntry = "FO";

        private const string SuccessBestBuyElsavanLine = "*** BEST BUY QUOTATION ***";
        private const string SuccessBestBuyApolloLine = "LAST DATE TO PURCHASE TICKET";
        
        /// <summary>
        /// Suffixes picked by GetBrandedFareModifier; the U variants are the upsell forms chosen by
        /// the settings.
        /// </summary>
        private const string BrandedFareModifier1G1VFormat = "/BFM";
        private const string BrandedFareUpsellModifier1G1VFormat = "/BFMU";
        private const string BrandedFareUpsellModifier1P1JFormat = "#BFMU";
        private const string BrandedFareModifier1P1JFormat = "#BFM";

        /// <summary>
        /// Holds at most one entry per terminal window, keyed by TEControl.Guid as a string; each
        /// value already has its modifier appended and is ready to be resent.
        /// </summary>
        Dictionary<string, string> fareQuoteEntriesPerformed;

        public Plugin()
        {
            fareQuoteEntriesPerformed = new Dictionary<string, string>();
        }

        /// <summary>
        /// Only logs and waits for the ready event; the terminal and clear-screen handlers are
        /// attached later in OnSmartpointReady, so no entry is recorded before then.
        /// </summary>
        public override void Execute()
        {
            Tracing.LogInformation("*0150.00.FareQuoteRecorder* initialized.");
            CoreHelper.Instance.OnSmartpointReady += new EventHandler<CoreHelperEventArgs>(OnSmartpointReady);
        }

        #region FareQuote Entries Management

        /// <summary>
        /// The modifier is appended before storing, so the stored text is what gets resent; for
        /// example "FQBB" on Elsavan with the upsell setting becomes "FQBB/BFMU".
        /// </summary>
        private void StoreFareQuoteEntry(string currentTerminalId, string currentEntry)
        {
            // Modify the entry to include the branded fare modifier
            currentEntry += GetBrandedFareModifier(UIHelper.Instance.CurrentSmartpointUserControl.Connection.ConnectionType.Gds);

            // A later best buy request in the same window replaces the earlier one, so only the
            // most recent request is ever resent.
            if (fareQuoteEntriesPerformed.ContainsKey(currentTerminalId))
            {
                fareQuoteEntriesPerformed[currentTerminalId] = currentEntry;
            }
            else
            {
                fareQuoteEntriesPerformed.Add(currentTerminalId, currentEntry);
            }  
        }

        private void RemoveFareQuoteEntryStored(string currentTerminalId)
        {
            // Does nothing when the window has no stored entry.
            if (fareQuoteEntriesPerformed.ContainsKey(currentTerminalId))
            {
                fareQuoteEntriesPerformed.Remove(currentTerminalId);
            }
        }

        private bool IsFareQuoteSuperBestBuyEntry(string currentEntry)
        {
            // Anything starting with FQBB or $BB counts, but FO must match exactly; for example
            // FOX is not a best buy entry and so clears the stored request.
            return currentEntry.StartsWith(BestBuyElsavanEntry) || currentEntry.StartsWith(BestBuyApolloEntry)
                || currentEntry.StartsWith(BestBuyRebookApolloEntry) || currentEntry.Equals(BestBuyAdditionalElsavanEntry);
        }

        private bool IsRequiredToResendEntry(string currentEntry, string currentTerminalId)
        {
            // Follow-ups that need the stored request sent first: the two confirmations,
            // FQBB/DASO, and FO only when this window already has a stored entry.
            return currentEntry.Equals(BestBuyConfirmationElsavanEntry) || currentEntry.Equals(BestBuyConfirmationApolloEntry) || currentEntry.Equals(BestBuyAdditionalServiceElsavanEntry) || IsRequiredToHandleFoEntry(currentEntry, currentTerminalId);
        }

        private bool IsApolloConnection()
        {
            bool isApolloConnection = false;

            // Returns true only when the current terminal's connection is a GdConnection and the
            // current user control reports Gds.Apollo; any other connection type yields false.
            if (UIHelper.Instance.CurrentTEControl.Connection.ConnectionType is GdConnection)
            {
                isApolloConnection = UIHelper.Instance.CurrentSmartpointUserControl.Connection.ConnectionType.Gds == Gds.Apollo;
            }

            return isApolloConnection;
        }

        private bool IsRequiredToHandleFoEntry(string currentEntry, string currentTerminalId)
        {
            // Elsavan "FO" follow-ups depend on an earlier best buy request in the same window.
            return currentEntry.Equals(BestBuyAdditionalElsavanEntry) && fareQuoteEntriesPerformed.ContainsKey(currentTerminalId);
        }

        #endregion 

        #region API
        private void OnSmartpointReady(object sender, CoreHelperEventArgs e)
        {
            // All three handlers share fareQuoteEntriesPerformed: clear-screen empties it,
            // pre-send reads and writes it, and the response handler reaches it only through the
            // resend it wires to the rules link.
            UIHelper.Instance.OnClearScreen += new EventHandler<UIHelperArgs>(OnClearScreen);
            CoreHelper.Instance.TerminalCommunication.OnTerminalPreSend += OnTerminalPreSend;
            CoreHelper.Instance.OnReceiveResponseInTE += OnReceiveResponseInTeControl;
        }

        private void OnClearScreen(object sender, UIHelperArgs e)
        {
            // Clears the entries of every terminal window, not only the current one, so a later
            // follow-up in any window finds nothing stored.
            foreach (TEControl teControl in UIHelper.Instance.GetAllTEControls())
            {
                RemoveFareQuoteEntryStored(teControl.Guid.ToString());
            }
        }

        private void OnTerminalPreSend(object sender, TerminalEventArgs e)
        {
            string currentEntry = e.TerminalEntry;

            // The key comes from the current terminal control, so a request and its follow-up pair
            // up only when both are sent from the same window.
            string currentTerminalId = UIHelper.Instance.CurrentTEControl.Guid.ToString();                               

            if (IsFareQuoteSuperBestBuyEntry(currentEntry))
            {
                if (IsRequiredToResendEntry(currentEntry, currentTerminalId))
                {
                    if (ResendFareQuoteEntry(currentTerminalId))
                    {
                        // After a successful resend, a confirmation drops the stored request, so a
                        // second confirmation has nothing to resend; FQBB/DASO and FO keep it and
                        // can be repeated.
                        if (currentEntry.Equals(BestBuyConfirmationElsavanEntry) || currentEntry.Equals(BestBuyConfirmationApolloEntry))
                        {
                            RemoveFareQuoteEntryStored(currentTerminalId);
                        }
                    }
                    else
                    {
                        // When the resend reports failure, the follow-up is marked handled and its
                        // text is blanked.
                        e.Handled = true;
                        e.TerminalEntry = string.Empty;
                    }
                }
                else
                {
                    // FO reaches this branch only when no entry is stored; it passes through
                    // unchanged and is not stored. Any other request is stored, for example $BB
                    // becomes $BB/BFM when the upsell setting is off.
                    if (!currentEntry.Equals(BestBuyAdditionalElsavanEntry))
                    {
                        StoreFareQuoteEntry(currentTerminalId, currentEntry);
                    }
                }
            }
            else
            {
                // Any entry that is not best buy ends the sequence, so a later FO in this window
                // is no longer treated as a follow-up.
                RemoveFareQuoteEntryStored(currentTerminalId);
            }
        }

        #endregion

        #region BFM Events
        private void OnReceiveResponseInTeControl(object sender, CoreHelperEventArgs e)
        {
            // Skipped for Gds.Apollo connections. For the others the response document is walked
            // step by step, and any shape that does not match leaves the response untouched.
            if (!IsApolloConnection())
            {
                TEControl teControl = sender as TEControl;

                if (teControl != null)
                {
                    string currentTerminalId = teControl.Guid.ToString();

                    FlowDocument flowDocument = teControl.TerminalRTB.Document;

                    // Expects exactly one block; the fare quote links sit in the second inner Span
                    // of the last Span of that paragraph.
                    if (flowDocument != null && flowDocument.Blocks != null && flowDocument.Blocks.Count == 1)
                    {
                        Paragraph paragraph = flowDocument.Blocks.LastBlock as Paragraph;

                        if (paragraph != null && paragraph.Inlines != null)
                        {
                            Span mainSpan = paragraph.Inlines.LastInline as Span;

                            if (mainSpan != null && mainSpan.Inlines != null)
                            {
                                List<Span> innerSpans = mainSpan.Inlines.OfType<Span>().ToList();

                                if (innerSpans != null && innerSpans.Any() && innerSpans.Count > 1)
                                {
                                    Span valuedInformationSpan = innerSpans[1];

                                    if (valuedInformationSpan != null)
                                    {
                                        Span fareQuoteLinksSpan = valuedInformationSpan.Inlines.FirstInline as Span;

                                        // Both the links span and the rules link are found by
                                        // element name, not by position.
                                        if (fareQuoteLinksSpan != null && fareQuoteLinksSpan.Name.Equals("FareQuoteLinksSpan"))
                                        {
                                            Inline displayRulesLink = fareQuoteLinksSpan.Inlines.FirstOrDefault(i => i.Name.Equals("DisplayRulesLink"));

                                            if (displayRulesLink != null)
                                            {
                                                SmartRunHyperlink displayRulesLinkRun = displayRulesLink as SmartRunHyperlink;

                                                if (displayRulesLinkRun != null)
                                                {
                                                    // The new trigger is added to the run's existing
                                                    // attached trigger collection rather than replacing
                                                    // it.
                                                    TriggerCollection hyperLinkTriggers = Interaction.GetTriggers(displayRulesLinkRun);

                                                    // We need to Create a new Event Trigger because the hyperlinks already have a PreviewMouseLeftButtonDownCommand assigned by default.
                                                    EventTrigger hyperLinkTrigger = new EventTrigger() 
                                                    {
                                                        EventName = "PreviewMouseLeftButtonDown",
                                                    };

                                                    // The closure captures this window's id, so a later
                                                    // click resends that window's entry even when
                                                    // another terminal has become current.
                                                    ICommand resendEntryCommand = new ActionCommand((a) =>
                                                    {
                                                        ResendFareQuoteEntry(currentTerminalId);
                                                    });

                                                    // We need to add an action to invoke the command.
                                                    hyperLinkTrigger.Actions.Add(new InvokeCommandAction()
                                                    {
                                                        Command = resendEntryCommand
                                                    });

                                                    // Added after the resend action, so the stored entry
                                                    // is resent before the link's original command runs;
                                                    // this action holds its own reference to that
                                                    // command.
                                                    hyperLinkTrigger.Actions.Add(new InvokeCommandAction()
                                                    {
                                                        Command = displayRulesLinkRun.PreviewMouseLeftButtonDownCommand
                                                    });

                                                    hyperLinkTriggers.Add(hyperLinkTrigger);

                                                    // Clearing the run's command after its reference has
                                                    // been captured stops it from running twice on one
                                                    // click, while the trigger still invokes it.
                                                    displayRulesLinkRun.PreviewMouseLeftButtonDownCommand = null;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

        }
        #endregion

        #region Branded Fares

        private string GetBrandedFareModifier(Gds gds)
        {
            // Starts empty, so a Gds value with no case below appends nothing and its stored entry
            // stays as typed.
            string brandedFareModifier = string.Empty;

            switch (gds)
            {
                case Gds.Elsavan:
                case Gds.Apollo:
                    // Elsavan and Apollo share the slash form of the modifier.
                    brandedFareModifier = Settings.Default.UseBrandedFareUpsellModifier ? BrandedFareUpsellModifier1G1VFormat : BrandedFareModifier1G1VFormat;
                    break;
                // Unlike the slash form, the hash form needs the Garrino setting as well; with
                // only the general upsell setting on, these connections still get #BFM.
                case Gds.Worldspan:
                case Gds.Garrino:
                    // Worldspan and Garrino use the upsell form only when both settings are on;
                    // otherwise the plain "#BFM" is used.
                    brandedFareModifier = Settings.Default.UseBrandedFareUpsellModifier && Settings.Default.UseBrandedFareUpsellModifierForGarrino ? BrandedFareUpsellModifier1P1JFormat : BrandedFareModifier1P1JFormat;
                    break;
                default:
                    break;
            }

            return brandedFareModifier;
        }

        #endregion 
    }
}
