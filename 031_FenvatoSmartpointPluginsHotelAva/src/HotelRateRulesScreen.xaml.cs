/*
 * Shows a hotel room's rate rules as a flow-document paragraph and offers sell, advanced-sell and
 * back links from it. The constructor stores the search, room and navigation context, then
 * LoadRules fetches the room's rules through the current terminal connection and fills the named
 * spans declared in markup: currency lines, extra-person charges and booking conditions first,
 * then each text rule by its category. Every optional span that receives nothing is removed from
 * the paragraph, and a running line count is compared with the lines free in the terminal to
 * decide whether the top links header stays. The link handlers pack the room, this screen, a
 * terminal snapshot, the search and the insert position into a parameter dictionary and invoke a
 * host plugin command.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.Smartpoint.Common;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;
using System.Globalization;
using Fenvato.Smartpoint.Helpers;

namespace Fenvato.Smartpoint.Plugins.HotelAvailability
{
    /// <summary>
    /// Interaction logic for HotelRateRulesScreen.xaml
    /// </summary>
    public partial class HotelRateRulesScreen : SmartParagraph
    {
        #region Public Properties

        /// <summary>
        /// Used to request the room's rules in LoadRules and forwarded under the "HotelSearch" key
        /// by both sell handlers.
        /// </summary>
        public HotelSearch SearchParameters { get; set; }

        public HotelRoom Room { get; set; }

        public HotelRoomRatesScreen ParentScreen { get; set; }

        /// <summary>
        /// Restored by BackLink; the sell handlers do not forward this value but take a fresh
        /// snapshot of the terminal instead.
        /// </summary>
        public PositionedFlowDocument PreviousScreen { get; set; }

        /// <summary>
        /// Optional and null by default; forwarded unchanged under the "InsertAfter" key to both
        /// plugin commands.
        /// </summary>
        public int? InsertAfter { get; set; }

        #endregion

        #region Constructor

        public HotelRateRulesScreen(HotelSearch searchParameters,
                                    HotelRoom room,
                                    HotelRoomRatesScreen parentScreen,
                                    PositionedFlowDocument previousScreen,
                                    int? insertAfter = null)
        {
            // Must run first, because LoadRules writes into and removes the named spans that the
            // markup creates.
            InitializeComponent();
            // The properties are set before LoadRules because it reads SearchParameters and Room.
            SearchParameters = searchParameters;
            Room = room;
            ParentScreen = parentScreen;
            PreviousScreen = previousScreen;
            InsertAfter = insertAfter;
            // Lets bindings in the markup read this screen's public properties.
            DataContext = this;
            LoadRules();
        }


        #endregion


        /// <summary>
        /// Loads the rules.
        /// </summary>
        private void LoadRules()
        {
            // Each flag records whether a section received content; after the loop any flag still
            // false removes its span, so empty sections are dropped from the paragraph.
            bool hasF7Rule = false;
            bool hasG0Rule = false;
            bool hasInAvailRule = false;
            bool hasAddressRule = false;
            bool hasPackageRule = false;
            bool hasPropertyRule = false;

            bool hasMiscellaneousRule = false;
            bool hasRateTextRule = false;
            try
            {
                // Base count of 14, plus one for each text rule the loop adds to a span; Address,
                // Phone, Fax and Miscellaneous rules and the lines added by the three helper
                // methods do not raise it.
                int lineCount = 14;
                CommunicationFactory factory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                // Any failure in this request falls through to the catch blocks below, which skip
                // all the span removals that follow the loop.
                HotelRules rules = factory.GetHotelRoomRules(SearchParameters, Room);

                // Get rule stating whether the room is immediately
                // available (rather than on request)
                hasInAvailRule = rules.InsideAvailabilityResponse;

                // These helpers run before the loop, so in CurrencySpan the computed rate lines
                // come before any Currency-category text rules added in the loop.
                LoadCurrencySpan(rules.TextRules);
                LoadExtraOptionSpan(rules);
                LoadRuleSpan(rules);

                // A Run is built for every rule, but categories with no case below (such as the
                // rate categories read by LoadCurrencySpan) never add theirs to the document.
                Run ruleRun = null;
                foreach (HotelTextRule rule in rules.TextRules)
                {
                    ruleRun = new Run(rule.Rule);
                    switch (rule.Category)
                    {
                        case HotelTextRulesCategory.Address:
                            // The first Address rule fills AddressLine1 and each later one
                            // overwrites AddressLine2; with three address rules A, B, C the lines
                            // show A and C.
                            if (string.IsNullOrEmpty(AddressLine1.Text))
                            {
                                AddressLine1.Text = rule.Rule;
                            }
                            else
                            {
                                AddressLine2.Text = rule.Rule;
                            }
                            hasAddressRule = true;
                            break;
                        // Phone and Fax also set hasAddressRule, so they count toward keeping
                        // AddressSpan; a later rule of the same category replaces the earlier
                        // text.
                        case HotelTextRulesCategory.Phone:
                            PhoneLine.Text = rule.Rule;
                            hasAddressRule = true;
                            break;
                        case HotelTextRulesCategory.Fax:
                            FaxLine.Text = rule.Rule;
                            hasAddressRule = true;
                            break;
                        case HotelTextRulesCategory.PromotionalData:
                            PromotionalDataSpan.Inlines.Add(ruleRun);
                            PromotionalDataSpan.Inlines.Add(new LineBreak());
                            lineCount++;
                            break;
                        case HotelTextRulesCategory.RateText:
                            RateTextSpan.Inlines.Add(ruleRun);
                            RateTextSpan.Inlines.Add(new LineBreak());
                            lineCount++;
                            hasRateTextRule = true;
                            break;
                        case HotelTextRulesCategory.Packages:
                            PackageSpan.Inlines.Add(ruleRun);
                            PackageSpan.Inlines.Add(new LineBreak());
                            lineCount++;
                            hasPackageRule = true;
                            break;
                        case HotelTextRulesCategory.Property:
                            PropertyDescriptionSpan.Inlines.Add(ruleRun );
                            PropertyDescriptionSpan.Inlines.Add(new LineBreak());
                            lineCount++;
                            hasPropertyRule = true;
                            break;
                        case HotelTextRulesCategory.RateDescription:
                            RDSpan.Inlines.Add(ruleRun);
                            RDSpan.Inlines.Add(new LineBreak());
                            lineCount++;
                            break;
                        case HotelTextRulesCategory.Currency:
                            CurrencySpan.Inlines.Add(ruleRun);
                            CurrencySpan.Inlines.Add(new LineBreak());
                            lineCount++;
                            break;
                        case HotelTextRulesCategory.Deposit:
                        // These five categories share RulesSpan, one line per rule in the order
                        // received; RulesSpan, RDSpan and PromotionalDataSpan are never removed,
                        // even when empty.
                        case HotelTextRulesCategory.PenaltyRegulations:
                        case HotelTextRulesCategory.Cancellation:
                        case HotelTextRulesCategory.NoShowRegulations:
                        case HotelTextRulesCategory.BaseAmount:
                            RulesSpan.Inlines.Add(ruleRun);
                            RulesSpan.Inlines.Add(new LineBreak());
                            lineCount++;
                            break;
                        case HotelTextRulesCategory.Guarantee:
                            // Guarantee rules go to their own span with their own flag, so
                            // RulesSpanF7 is removed when there are none.
                            hasF7Rule = true;
                            RulesSpanF7.Inlines.Add(ruleRun);
                            RulesSpanF7.Inlines.Add(new LineBreak());
                            lineCount++;
                            break;
                        case HotelTextRulesCategory.Location:
                            // Location rules likewise get RulesSpanG0, which is removed when none
                            // arrive.
                            hasG0Rule = true;
                            RulesSpanG0.Inlines.Add(ruleRun);
                            RulesSpanG0.Inlines.Add(new LineBreak());
                            lineCount++;
                            break;
                        case HotelTextRulesCategory.Miscellaneous:
                            MiscellaneousSpan.Inlines.Add(ruleRun);
                            MiscellaneousSpan.Inlines.Add(new LineBreak());
                            // Unlike the other list categories, Miscellaneous lines do not add to
                            // lineCount.
                            hasMiscellaneousRule = true;
                            break;
                    }
                } // End foreach

                if (!hasF7Rule)
                {
                    Inlines.Remove(RulesSpanF7);
                }

                if (!hasG0Rule)
                {
                    Inlines.Remove(RulesSpanG0);
                }
                if (!hasAddressRule)
                {
                    Inlines.Remove(AddressSpan);
                }

                // InsideAvailability stays only when the response's InsideAvailabilityResponse
                // flag was true.
                if (!hasInAvailRule)
                {
                    Inlines.Remove(InsideAvailability);
                }

                if (!hasPackageRule)
                {
                    Inlines.Remove(PackageSpan);
                }

                if (!hasPropertyRule)
                {
                    Inlines.Remove(PropertyDescriptionSpan);
                }

                if (!hasMiscellaneousRule)
                {
                    Inlines.Remove(MiscellaneousSpan);
                }

                if (!hasRateTextRule)
                {
                    Inlines.Remove(RateTextSpan);
                }

                // The comparison is strict: with 3 counted rules lineCount is 17, so the header is
                // removed when 18 or more lines are available and kept at 17 or fewer.
                if (App.UIHelper.GetLinesAvailableInTE(App.UIHelper.CurrentTEControl) > lineCount)
                {
                    Inlines.Remove(TopLinksHeader);
                }
            }
            catch(DesktopUserNotSignedOnException)
            {
                // The known desktop exceptions are logged at verbose level and rethrown with a
                // bare throw, keeping the stack trace so the caller handles them.
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing LoadRules method");
                throw;
            }
            catch(DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing LoadRules method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing LoadRules method");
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
            catch (Exception genException)
            {
                // Any other exception is logged as an error and its message shown in the terminal,
                // then swallowed; the screen keeps whatever spans were filled before the failure.
                Tracing.LogError(genException, genException.ToString());
                App.UIHelper.ShowMessageInTerminal(genException.Message, App.UIHelper.CurrentTEControl);
            }
        }

        /// <summary>
        /// Average or total rate rules take priority: when any exist, minimum rate rules are
        /// ignored, and each line pairs the i-th base rule with the i-th maximum rate rule by
        /// index.
        /// </summary>
        private void LoadCurrencySpan(ReadOnlyCollection<HotelTextRule> rules)
        {
            //Currency rates
            IEnumerable<HotelTextRule> cuRulesAvg = from r in rules where r.Category == HotelTextRulesCategory.AverageRate || r.Category == HotelTextRulesCategory.TotalAmount select r;
            // The queries are copied into lists so Count and indexing can be used below.
            List<HotelTextRule> curListAvg = new List<HotelTextRule>();
            curListAvg.AddRange(cuRulesAvg);

            IEnumerable<HotelTextRule> cuRulesMin = from r in rules where r.Category == HotelTextRulesCategory.MinimumRate select r;
            List<HotelTextRule> curListMin = new List<HotelTextRule>();
            curListMin.AddRange(cuRulesMin);

            IEnumerable<HotelTextRule> cuRulesMax = from m in rules where m.Category == HotelTextRulesCategory.MaximumRate select m;
            List<HotelTextRule> curListMax = new List<HotelTextRule>();
            curListMax.AddRange(cuRulesMax);

            if (curListAvg.Count > 0)
            {
                for (int i = 0; i < curListAvg.Count; i++)
                {
                    string currRule = string.Empty;
                    // Lines after the first are indented with eight spaces.
                    if (i > 0)
                    {
                        currRule += "        ";
                    }
                    // The rule text is read as an amount with two implied decimals: "12345"
                    // becomes "123.45", padded on the left to width 11; a Rule shorter than two
                    // characters makes Insert throw ArgumentOutOfRangeException, caught in
                    // LoadRules.
                    string rBaseAmount = curListAvg[i].Rule.Insert(curListAvg[i].Rule.Length - 2, ".").PadLeft(11);
                    string rTotal = string.Empty;
                    // When there are fewer maximum rate rules than base rules, the remaining lines
                    // use the fixed approximate-total text instead.
                    if (curListMax.Count > i)
                    {
                        rTotal = curListMax[i].Rule;
                    }
                    else
                    {
                        rTotal = "APPROX-TTL PLUS PER ROOM";
                    }

                    currRule += string.Format("{0}   {1}", rBaseAmount, rTotal);
                    Run ruleRun = new Run(currRule);
                    
                    CurrencySpan.Inlines.Add(ruleRun);
                    CurrencySpan.Inlines.Add(new LineBreak());
                }
            }
            else if (curListMin.Count > 0)
            {
                for (int i = 0; i < curListMin.Count; i++)
                {
                    string currRule = string.Empty;
                    if (i > 0)
                    {
                        currRule += "        ";
                    }
                    string rBaseAmount = curListMin[i].Rule.Insert(curListMin[i].Rule.Length - 2, ".").PadLeft(11);
                    // In this branch a missing maximum gives an empty string, so the line ends
                    // after the three separator spaces.
                    string rMaximum = curListMax.Count > i ? curListMax[i].Rule : string.Empty;
                    currRule += string.Format("{0}   {1}", rBaseAmount, rMaximum);
                    Run ruleRun = new Run(currRule);
                    
                    CurrencySpan.Inlines.Add(ruleRun);
                    CurrencySpan.Inlines.Add(new LineBreak());
                }
            }
            else
            {
                // Neither average, total nor minimum rules exist, so the currency section is
                // dropped before LoadRules fills any text rules.
                Inlines.Remove(CurrencySpan);
            }
        }

        /// <summary>
        /// Builds one line from the extra-person charges that are present, each as "LABEL-amount "
        /// with a trailing space.
        /// </summary>
        private void LoadExtraOptionSpan(HotelRules rules)
        {
            string RuleLine = string.Empty;
            bool HasEntryRule = false;

            if (rules.ExtraAdultAmount != null)
            {
                // Amounts use the en-US culture with two decimals, so 12.5 prints as "12.50" with
                // a point whatever the user's culture; the first label assigns, and later ones
                // append with +=.
                RuleLine = "ADULTS-" + string.Format(CultureInfo.GetCultureInfo("en-US"), "{0:0.00}", rules.ExtraAdultAmount) + " ";
                HasEntryRule = true;
            }
            if (rules.ExtraChildAmount != null)
            {
                // Example: with only ExtraAdultAmount 10 and CribAmount 5, the line reads
                // "ADULTS-10.00 CHILD ROLLAWAY-5.00 ".
                RuleLine += "CHILDS-" + string.Format(CultureInfo.GetCultureInfo("en-US"), "{0:0.00}", rules.ExtraChildAmount) + " ";
                HasEntryRule = true;
            }
            if (rules.AdultRollawayAmount != null)
            {
                RuleLine += "ADULT ROLLAWAY-" + string.Format(CultureInfo.GetCultureInfo("en-US"), "{0:0.00}", rules.AdultRollawayAmount) + " ";
                HasEntryRule = true;
            }
            if (rules.CribAmount != null)
            {
                RuleLine += "CHILD ROLLAWAY-" + string.Format(CultureInfo.GetCultureInfo("en-US"), "{0:0.00}", rules.CribAmount) + " ";
                HasEntryRule = true;
            }

            // When no amount is present, the span is removed rather than left with an empty line.
            if (HasEntryRule)
            {
                ExtraOptionSpan.Inlines.Add(new Run(RuleLine));
                ExtraOptionSpan.Inlines.Add(new LineBreak());
            }
            else
            {
                Inlines.Remove(ExtraOptionSpan);
            }
        }

        /// <summary>
        /// Adds one line per booking condition to RuleSpan; HasEntryRule tracks whether any line
        /// was added, so the span is removed when there are none.
        /// </summary>
        private void LoadRuleSpan(HotelRules rules)
        {
            string Rule;
            string ruleLine;
            bool HasEntryRule = false;

            if (rules.Guarantee == HotelRoomGuarantee.Deposit && rules.Guarantee != null)
            {
                Rule = "DEPOSIT REQUIRED";
                RuleSpan.Inlines.Add(new Run(Rule));
                RuleSpan.Inlines.Add(new LineBreak());
                HasEntryRule = true;
            }

            // Issuers whose code comes back empty are skipped, but the line is still added with
            // just the label when every code is empty.
            if (rules.ValidCreditCards != null && rules.ValidCreditCards.Count > 0)
            {
                Rule = "ACCEPTED CREDIT CARDS-";
                foreach (CreditCardIssuer cc in rules.ValidCreditCards)
                {
                    string rule = Common.GetCreditCardCode(cc);
                    if (!String.IsNullOrEmpty(rule))
                    {
                        Rule += Common.GetCreditCardCode(cc) + " ";
                    }
                }
                RuleSpan.Inlines.Add(new Run(Rule));
                RuleSpan.Inlines.Add(new LineBreak());
                HasEntryRule = true;
            }
            if (rules.HoldExpiryTime != null)
            {
                ruleLine = "BOOKING HELD UNTIL-";
                // The expiry time is formatted by the shared helper and followed by the fixed
                // local-time wording.
                ruleLine += Common.formatedTime(rules.HoldExpiryTime.Value) + " LOCAL HOTEL TIME ON ARRIVAL DATE";
                RuleSpan.Inlines.Add(new Run(ruleLine));
                RuleSpan.Inlines.Add(new LineBreak());
                HasEntryRule = true;
            }
            if (rules.Nonrefundable != null)
            {
                if (rules.Nonrefundable == true)
                {
                    RuleSpan.Inlines.Add(new Run("NON-REFUNDABLE"));
                    RuleSpan.Inlines.Add(new LineBreak());
                    HasEntryRule = true;
                }
            }

            // ruleLine is reset and reused to collect bedding, commission and smoking on one
            // shared line.
            ruleLine = string.Empty;

            // Bedding alone does not set HasEntryRule here; the non-empty check below sets it when
            // the line is written.
            if (Room.BedType != null)
            {
                string beddingDescription = GetBeddingDescription(Room.BedType);
                if (!String.IsNullOrEmpty(beddingDescription))
                {
                    // Five spaces separate the bedding text from what follows, giving for example
                    // "BEDDING - 2 ... BEDS     COMMISSIONABLE NON SMOKING ".
                    ruleLine = beddingDescription + "     ";
                }
            }
            if (rules.Commission != null)
            {
                if (rules.Commission == true)
                {
                    ruleLine += "COMMISSIONABLE ";
                    HasEntryRule = true;
                }
            }
            // A known smoking value always adds text, either "SMOKING " or "NON SMOKING "; null
            // adds nothing.
            if (rules.SmokingPermitted != null)
            {
                if (rules.SmokingPermitted == true)
                {
                    ruleLine += "SMOKING ";
                }
                else
                {
                    ruleLine += "NON SMOKING ";
                }
                HasEntryRule = true;
            }

            if (ruleLine != string.Empty)
            {
                RuleSpan.Inlines.Add(new Run(ruleLine));
                RuleSpan.Inlines.Add(new LineBreak());
                HasEntryRule = true;
            }

            // Each meal plan is appended as "-description ", so two plans give "MEAL INCLUDED -A
            // -B ".
            if (rules.MealPlans != null && rules.MealPlans.Count > 0)
            {
                ruleLine = "MEAL INCLUDED ";
                foreach (HotelMealPlan plan in rules.MealPlans)
                {
                    ruleLine = ruleLine + "-" + Common.GetMealPlanDescription(plan) + " ";
                }
                RuleSpan.Inlines.Add(new Run(ruleLine));
                RuleSpan.Inlines.Add(new LineBreak());
                HasEntryRule = true;
            }
            // Any non-null value adds a line, ending in "Y" for true and "N" for false.
            if (rules.CredentialsRequiredForBooking != null)
            {
                ruleLine = "CREDENTIALS REQUIRED - ";
                if (rules.CredentialsRequiredForBooking.Value)
                    ruleLine = ruleLine + "Y";
                else
                    ruleLine = ruleLine + "N";
                RuleSpan.Inlines.Add(new Run(ruleLine));
                RuleSpan.Inlines.Add(new LineBreak());
                HasEntryRule = true;
            }


            if (!HasEntryRule)
            {
                Inlines.Remove(RuleSpan);
            }
        }

        /// <summary>
        /// Returns an empty string unless the bed type starts with an uppercase letter, a single
        /// digit and one of K, Q, D or T; the caller skips empty results.
        /// </summary>
        private string GetBeddingDescription(string expression)
        {
            string result = string.Empty;
            string pattern = @"^([A-Z])([0-9])([KQDT])";
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(pattern,
                                                    System.Text.RegularExpressions.RegexOptions.Compiled);

            System.Text.RegularExpressions.Match match = reg.Match(expression);
            int numberOfBeds;
            // For a bed type such as "A2Q", group 2 is "2" and group 3 is "Q", giving "BEDDING - 2
            // " plus the shared description of "Q" plus " BEDS".
            if (match.Success && int.TryParse(match.Groups[2].Captures[0].Value, out numberOfBeds))
            {
                string beds;
                // The count is a single digit, so it ranges 0 to 9, and both 0 and 1 take the
                // singular " BED".
                if (numberOfBeds > 1)
                {
                    beds = " BEDS";
                }
                else
                {
                    beds = " BED";
                }
                result = "BEDDING - " + match.Groups[2].Captures[0].Value;
                result = result + " " + Common.GetBedTypeDescription(match.Groups[3].Captures[0].Value) + beds;
            }
            return result;
        }

        /// <summary>
        /// Handles the PreviewMouseLeftButtonDown event of the SellRoomLink control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        private void SellRoomLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Pass the Room/HotelRateRulesScreen and the PreviousScreen as they will be
            // required if we need to go back that screen during the selling process
            Dictionary<string, object> Parameters = new Dictionary<string, object>();
            Parameters.Add("HotelRoom", Room);
            Parameters.Add("Parent", this);
            // Wraps the terminal's current rich text box in a new PositionedFlowDocument at click
            // time; this snapshot, not the PreviousScreen property, goes under the
            // "PreviousScreen" key.
            PositionedFlowDocument previousScreen = new PositionedFlowDocument(App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl));
            Parameters.Add("PreviousScreen", previousScreen);

            // Add hotel search so that it can be passed to AdvancedSellHotel
            // in case the user opts for advanced sell
            Parameters.Add("HotelSearch", SearchParameters);

            Parameters.Add("InsertAfter", InsertAfter);

            try
            {
                // The command name and parameter keys must match what the host's registered
                // handler reads.
                App.HostContainer.InvokePluginCommand("BuyHotelSegment", Parameters, null);
            }
            catch (Exception genException)
            {
                // Here every failure is only shown in a dialog, without logging or rethrowing,
                // unlike the advanced-sell handler.
                App.UIHelper.ShowMessageDialog(genException.Message);
            }
        }


        /// <summary>
        /// Handles the PreviewMouseLeftButtonDown event of the AdvancedSellLink control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        private void AdvancedSellLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Pass the Room/HotelRateRulesScreen and the PreviousScreen as they will be
            // required if we go back to the previous screen
            Dictionary<string, object> Parameters = new Dictionary<string, object>();
            // Same keys as the sell handler; the different order of adding them has no effect on
            // lookups by key.
            Parameters.Add("HotelRoom", Room);
            Parameters.Add("Parent", this);
            Parameters.Add("HotelSearch", SearchParameters);
            Parameters.Add("InsertAfter", InsertAfter);
            PositionedFlowDocument previousScreen = new PositionedFlowDocument(App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl));
            Parameters.Add("PreviousScreen", previousScreen);

            try
            {
                // Show the AdvancedSell screen so that the user can enter the hotel rate code
                App.HostContainer.InvokePluginCommand("ShowAdvancedSell", Parameters, null);
            }
            catch (DesktopUserNotSignedOnException)
            {
                // Known desktop exceptions are logged at verbose level and rethrown so the host
                // handles them.
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing AdvancedSellLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing AdvancedSellLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing AdvancedSellLink_PreviewMouseLeftButtonDown method");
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
            catch (Exception genException)
            {
                // Any other exception is logged as an error and shown in a dialog, then swallowed.
                Tracing.LogError(genException, genException.ToString());
                App.UIHelper.ShowMessageDialog(genException.Message);
            }
        }

        /// <summary>
        /// Handles the MouseLeftButtonDown event of the BackLink control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        private void BackLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Restores the screen passed to the constructor rather than a snapshot taken at click
            // time.
            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, PreviousScreen, true);
        }   // End BackLink_MouseLeftButtonDown

    }
}
