/*
 * Builds the display line for one hotel segment of a PNR and lets the user open details from it.
 * The constructor formats the rate amount, rate type, dates and person count. FillOptionalData
 * then joins the optional keywords and the confirmation number into one coded string and wraps it
 * like the other segment lines. The data context is set last, so bindings see the finished values.
 * Clicking the rate amount toggles an expansion span fed by a terminal entry, and the screen keeps
 * one active expander, shared through CurrentPNRScreen.ActiveExpander. Clicking the property
 * number asks the host to open the hotel description screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Fenvato.TravelData;
using System.Windows.Media.Animation;
using Fenvato.Smartpoint.Helpers;
using System.Globalization;
using Fenvato.Smartpoint.Plugins.PNRViewer.Properties;
using Fenvato.Smartpoint.Common;
using Fenvato.DesktopHelper;

namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    /// <summary>
    /// Interaction logic for PNRHotelLine.xaml
    /// </summary>
    public partial class PNRHotelLine : Span
    {
        #region properties

        public Fenvato.TravelData.HotelSegment HotelSegmentProperty { get; private set; }

        public CurrentPNRScreen Screen { get; private set; }

        public string RateAmountProperty { get; set; }

        public string AddInfo { get; private set; }

        public string RateProperty { get; private set; }

        public string StartDate { get; private set; }

        public string EndDate { get; private set; }

        public string NumberOfPersons { get; private set; }

        #endregion properties

        /// <summary>
        /// Created on first use and reused for later toggles of this line.
        /// </summary>
        private ExpansionSpan expander;

        public PNRHotelLine(Fenvato.TravelData.HotelSegment hotelSegment, CurrentPNRScreen screen)
        {
            InitializeComponent();
            HotelSegmentProperty = hotelSegment;
            Screen = screen;
            RateAmountProperty = FormatRateAmount();
            RateProperty = FormatRate();

            StartDate = Common.formatedDate(hotelSegment.StartDateTime);
            EndDate = Common.formatedDate(hotelSegment.EndDateTime);
            // The count is prefixed with a dash, so 2 persons shows as "-2".
            NumberOfPersons = "-" + HotelSegmentProperty.NumberOfPersons;

            FillOptionalData();

            DataContext = this;
        }

        private string FormatRateAmount()
        {
            // Gives the currency code followed by the amount with at least one integer digit,
            // exactly two decimals and no grouping. The en-US culture keeps the separator a dot on
            // any locale: USD and 125.5 give "USD125.50", and 0.5 gives "0.50".
            return HotelSegmentProperty.RateAmountCurrency +
                HotelSegmentProperty.RateAmount.ToString("############0.00", CultureInfo.GetCultureInfo("en-US"));
        }

        private void FillOptionalData()
        {
            string result = "";
            Keyword keyword;
            // The array fixes the output order, so keywords are emitted in this order whatever
            // their order in OptionalData.
            string[] codes = { "AV", "BS", "SI", "FT", "FG", "CD", "GT", "NL", "NF", "ADV", "RA", "RC", "CR", "EX", "EC", "AD", "TN" };
            if (HotelSegmentProperty.OptionalData != null && HotelSegmentProperty.OptionalData.Count > 0)
                for (int i = 0; i < codes.Count(); i++)
                {
                    try
                    {
                        // Single throws when the code is absent or appears more than once. The
                        // empty catch below then skips that code, as it does for any parse,
                        // substring or null failure inside the cases.
                        keyword = HotelSegmentProperty.OptionalData.Where(p => p.Code == codes[i]).Single();
                        switch (keyword.Code)
                        {
                            case "NL":
                                result += "/NM-" + keyword.Description.ToUpper();
                                break;
                            case "NF":
                                result += " " + keyword.Description.ToUpper();
                                break;
                            case "BS":
                                result += "/AGT" + keyword.Description.ToUpper();
                                break;
                            case "RA":
                                // Amount keywords expect a description of at least ten characters:
                                // a one-character flag, seven integer digits and two decimals. For
                                // "X000012550", int.Parse("0000125") drops the leading zeros, and
                                // the result is "/RA-125.50-X".
                                result += "/" + keyword.Code + "-" + int.Parse(keyword.Description.ToUpper().Substring(1, 7)) + "." + keyword.Description.ToUpper().Substring(8, 2) + "-" + keyword.Description.ToUpper().Substring(0, 1);
                                break;
                            case "RC":
                                result += "/" + keyword.Code + "-" + int.Parse(keyword.Description.ToUpper().Substring(1, 7)) + "." + keyword.Description.ToUpper().Substring(8, 2) + "-" + keyword.Description.ToUpper().Substring(0, 1);
                                break;
                            case "CR":
                                result += "/" + keyword.Code + "-" + int.Parse(keyword.Description.ToUpper().Substring(1, 7)) + "." + keyword.Description.ToUpper().Substring(8, 2) + "-" + keyword.Description.ToUpper().Substring(0, 1);
                                break;
                            case "EX":
                                result += "/" + keyword.Code + "-" + int.Parse(keyword.Description.ToUpper().Substring(1, 7)) + "." + keyword.Description.ToUpper().Substring(8, 2) + "-" + keyword.Description.ToUpper().Substring(0, 1);
                                break;
                            case "EC":
                                result += "/" + keyword.Code + "-" + int.Parse(keyword.Description.ToUpper().Substring(1, 7)) + "." + keyword.Description.ToUpper().Substring(8, 2) + "-" + keyword.Description.ToUpper().Substring(0, 1);
                                break;
                            case "AV":
                                result += "/ADV" + keyword.Description.ToUpper();
                                break;
                            case "GT":
                                result += "/G-" + keyword.Description.ToUpper();
                                break;
                            case "AD":
                                result += "/W-" + keyword.Description.ToUpper();
                                break;
                            case "TN":
                                result += "/IT" + keyword.Description.ToUpper();
                                break;
                            // SI, FT, FG, CD and ADV land here and print as slash, code, dash and
                            // description.
                            default:
                                result += "/" + keyword.Code + "-" + keyword.Description.ToUpper();
                                break;
                        }
                    }
                    catch { }
                }
            // Null and empty confirmation numbers are both skipped; otherwise the number is
            // appended last and closed with an asterisk.
            if (HotelSegmentProperty.ConfirmationNumber != null && !HotelSegmentProperty.ConfirmationNumber.Equals(string.Empty))
            {
                result += "/CF-" + HotelSegmentProperty.ConfirmationNumber + "*";
            }

            // This uses the same wrap rule as the other segment lines. The first 38 characters go
            // to AddInfo, and the rest follow as lines of at most 60 characters, each indented by
            // four spaces.
            if (result.Length <= 38)
            {
                AddInfo = result;
            }
            else
            {
                AddInfo = result.Substring(0, 38);
                result = result.Substring(38);
                while (result.Length > 0)
                {
                    this.Inlines.Add(new LineBreak());
                    if (result.Length > 60)
                    {
                        this.Inlines.Add("    " + result.Substring(0, 60));
                        result = result.Substring(60);
                    }
                    else
                    {
                        this.Inlines.Add("    " + result);
                        return;
                    }
                }
            }
        }

        private string FormatRate()
        {
            // Guaranteed wins over agent-entered when both flags are set; with neither flag set,
            // the code is /RQ-.
            if (HotelSegmentProperty.RateIsGuaranteed)
            {
                return "/RG-";
            }
            else if (HotelSegmentProperty.RateIsEnteredByAgent)
            {
                return "/RT-";
            }
            else
            {
                return "/RQ-";
            }
        }

        private void ActivateExpander(Hyperlink link)
        {
            // Only one expander stays open on the screen, so another line's expander is detached
            // before this one is attached.
            if (Screen.ActiveExpander != null && Screen.ActiveExpander != expander)
            {
                Screen.ActiveExpander.Detach();
            }

            if (expander == null)
            {
                // The close handler and activator list are set up once at creation, so later calls
                // do not add the handler again.
                expander = new ExpansionSpan();

                expander.CloseLink.PreviewMouseLeftButtonDown += CloseLink_PreviewMouseLeftButtonDown;
                expander.Activators = new Collection<DependencyObject>() { RateMountLink };
            }

            expander.Attach(this);
            expander.IsContentActive(link);
            // Recording the expander on the screen lets the next line that opens one detach it.
            Screen.ActiveExpander = expander;
        }

        private void ToggleExpansionDisplay(object clickedLink, Span contentSpan)
        {
            // Shows the content when there is no expander yet or the clicked link's content is not
            // the active one. Clicking the same link again detaches the expander and clears the
            // screen's record.
            if (expander == null || !expander.IsContentActive((Hyperlink)clickedLink))
            {
                ActivateExpander((Hyperlink)clickedLink);
                expander.ShowContent(contentSpan);
            }
            else
            {
                expander.Detach();
                Screen.ActiveExpander = null;
            }
        }

        /// <summary>
        /// Works like the toggle above, but the expander runs a terminal entry instead of showing a
        /// prepared span.
        /// </summary>
        private void ToggleExpansionDisplay(object clickedLink, string terminalEntry)
        {
            if (expander == null || !expander.IsContentActive((Hyperlink)clickedLink))
            {
                ActivateExpander((Hyperlink)clickedLink);
                expander.ProcessTerminalEntry(terminalEntry);
            }
            else
            {
                expander.Detach();
                Screen.ActiveExpander = null;
            }
        }

        private void CloseLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            expander.Detach();
            Screen.ActiveExpander = null;
        }

        private void RateAmount_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The entry is HOVS plus the segment number, e.g. "HOVS3" for segment 3.
            ToggleExpansionDisplay(sender, "HOVS" + HotelSegmentProperty.SegmentNumber);
        }

        private void PropertyNumber_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The hotel id and stay dates are passed to the host command under these key names.
            Dictionary<string, object> contextParams = new Dictionary<string, object>();
                contextParams.Add("HotelId", HotelSegmentProperty.PropertyNumber);
                contextParams.Add("CheckInDate", HotelSegmentProperty.StartDateTime);
                contextParams.Add("CheckOutDate", HotelSegmentProperty.EndDateTime);
            // The desktop exceptions below are logged at verbose level and rethrown to the caller.
            // Any other exception is logged as an error and shown in a message dialog instead of
            // propagating.
            try
            {

                App.HostContainer.InvokePluginCommand("GetHotelDescriptionScreen", contextParams, null);
            }
            catch (DesktopUserNotSignedOnException dex)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing PropertyNumber_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopGeneralException dex)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing PropertyNumber_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopKeyboardLockedException dex)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing PropertyNumber_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException dex)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing PropertyNumber_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopResponseNullException dex)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing PropertyNumber_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, ex.ToString());
                App.UIHelper.ShowMessageDialog(ex.Message);
            }
        }
    }
}
