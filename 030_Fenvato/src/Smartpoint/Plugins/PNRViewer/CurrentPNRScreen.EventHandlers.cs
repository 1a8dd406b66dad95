/*
 * Shows one PNR as a FlowDocument and reacts to user input on it. CommonClickHandler handles
 * clicks from the section buttons. Each click flips one Viewer.Show* flag, fills that section's
 * span on first use, and redraws, with ShowAll and the single view mode setting choosing how the
 * section is redrawn. Hovering a paragraph adds one shared Close span to it, and clicking Close
 * flips that paragraph's flag. The field para carries the hovered paragraph from
 * Paragraph_MouseEnter to CloseButton_Click, so the hover must come before the click. The three
 * link handlers open the same dialog with different arguments and call Refresh only when the
 * dialog returns true.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using Fenvato.Smartpoint.Plugins.PNRViewer.Properties;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.PNRViewer
{    
    public partial class CurrentPNRScreen : System.Windows.Documents.FlowDocument
    {

        /// <summary>
        /// One handler serves every section button. It branches on the Name of the element that
        /// raised the routed event, flips the matching Viewer flag, and redraws. When the
        /// showSingleViewMode setting is on, the redraw goes through UpdateOneAtTimeSection;
        /// otherwise it goes through UpdateSection, which leaves the other sections' flags alone.
        /// </summary>
        private void CommonClickHandler(object sender, RoutedEventArgs e)
        {
            // e.Source is the element that raised the event, not the element the handler is
            // attached to. The switch therefore still sees the button's own name if the handler is
            // hooked up on a container the buttons bubble through.
            FrameworkElement sourceBtn = e.Source as FrameworkElement;
            // The setting is read once per click, so every branch below sees the same mode even if
            // the setting changes while they run.
            bool temSingle = Properties.Settings.Default.showSingleViewMode;

            switch (sourceBtn.Name)
            {
                // Show all flips ShowAll and first makes sure each section that may be shown has
                // content. It calls a Load method only when the span is still empty, so clicking
                // again never builds a span twice.
                case "btnAll":
                    ShowAll = !ShowAll;
                    // Tin remarks and electronic data are loaded here only when ticket numbers
                    // exist. Their own buttons below load them without this check.
                    if (BookingFileProperty.TicketNumbersExists)
                    {
                        if (spnTinRemarksLine.Inlines.Count == 0) LoadTinRemarks();
                        if (spnElectronicDataLine.Inlines.Count == 0) LoadElectronicData();
                    }
                    // The additional itinerary, received field and miscellaneous spans each load
                    // only under their own data check. The passenger info span loads with no check
                    // at all.
                    if (IsThereAdditionalItinerary() && spnAdditionalItineraryLine.Inlines.Count == 0) LoadAdditionalItinerary();
                    if (BookingFileProperty.BookingFileHaveBeenChanged && spnReceivedFieldLine.Inlines.Count == 0) LoadReceivedField();
                    if (BookingFileProperty.McoDataExists && spnMiscellaneousLine.Inlines.Count == 0) LoadMiscellaneousCharges();
                    if (spnPassengerInfoLine.Inlines.Count == 0) LoadPassengerInformation();
                    // Turning ShowAll on calls ChangeShowValues, while turning it off calls
                    // SetFalseValues with "btnAll". This branch always redraws through
                    // UpdateSection, whatever the single view setting says.
                    if (ShowAll) ChangeShowValues(); else SetFalseValues(sourceBtn.Name);
                    UpdateSection();
                    break;
                // The pattern used by every button from here on. The flag is flipped first. In
                // single view mode with ShowAll on, ShowAll is cleared and
                // SetFalseValues("btnAll") runs, and then the flag is flipped a second time. The
                // final value is therefore the opposite of whatever SetFalseValues left: if
                // SetFalseValues leaves ShowPhone false, the second flip makes it true.
                case "btnPhone":
                    Viewer.ShowPhone = !Viewer.ShowPhone;
                    if (temSingle)
                    {
                        // The second flip must come after SetFalseValues. If the order were
                        // swapped, SetFalseValues would overwrite the value chosen by the click.
                        if (ShowAll) { ShowAll = !ShowAll; SetFalseValues("btnAll"); Viewer.ShowPhone = !Viewer.ShowPhone; }
                        else SetFalseValues(sourceBtn.Name);
                        // Outside ShowAll, the clicked button's own name goes to SetFalseValues
                        // before the single section is redrawn.
                        UpdateOneAtTimeSection();
                    }
                    else UpdateSection();
                    break;
                // Uses the same toggle, reset and redraw pattern as btnPhone, with no span to
                // preload.
                case "btnFormOfPayments":
                    Viewer.ShowFormOfPayments = !Viewer.ShowFormOfPayments;
                    if (temSingle)
                    {
                        if (ShowAll) { ShowAll = !ShowAll; SetFalseValues("btnAll"); Viewer.ShowFormOfPayments = !Viewer.ShowFormOfPayments; }
                        else SetFalseValues(sourceBtn.Name);
                        UpdateOneAtTimeSection();
                    }
                    else UpdateSection();
                    break;
                // Uses the same pattern as btnPhone. The address data content is not lazily loaded
                // in this handler.
                case "btnAddressData":
                    Viewer.ShowAddressData = !Viewer.ShowAddressData;
                    if (temSingle)
                    {
                        if (ShowAll) { ShowAll = !ShowAll; SetFalseValues("btnAll"); Viewer.ShowAddressData = !Viewer.ShowAddressData; }
                        else SetFalseValues(sourceBtn.Name);
                        UpdateOneAtTimeSection();
                    }
                    else UpdateSection();
                    break;
                // Uses the same pattern, driven by the ShowTicket flag; the CloseButton_Click
                // branch for TicketTimeLimitParagraph flips this same flag.
                case "btnTicketingArrangement":
                    Viewer.ShowTicket = !Viewer.ShowTicket;
                    if (temSingle)
                    {
                        if (ShowAll) { ShowAll = !ShowAll; SetFalseValues("btnAll"); Viewer.ShowTicket = !Viewer.ShowTicket; }
                        else SetFalseValues(sourceBtn.Name);
                        UpdateOneAtTimeSection();
                    }
                    else UpdateSection();
                    break;
                case "btnClientFileReference":
                    Viewer.ShowClientFileReference = !Viewer.ShowClientFileReference;
                    if (temSingle)
                    {
                        if (ShowAll) { ShowAll = !ShowAll; SetFalseValues("btnAll"); Viewer.ShowClientFileReference = !Viewer.ShowClientFileReference; }
                        else SetFalseValues(sourceBtn.Name);
                        UpdateOneAtTimeSection();
                    }
                    else UpdateSection();
                    break;
                // Uses the same pattern as btnPhone, applied to the filed fare flag.
                case "btnFiledFare":
                    Viewer.ShowFiledFare = !Viewer.ShowFiledFare;
                    if (temSingle)
                    {
                        if (ShowAll) { ShowAll = !ShowAll; SetFalseValues("btnAll"); Viewer.ShowFiledFare = !Viewer.ShowFiledFare; }
                        else SetFalseValues(sourceBtn.Name);
                        UpdateOneAtTimeSection();
                    }
                    else UpdateSection();
                    break;
                case "btnVendorLocator":
                    Viewer.ShowVendorLocator = !Viewer.ShowVendorLocator;
                    if (temSingle)
                    {
                        if (ShowAll) { ShowAll = !ShowAll; SetFalseValues("btnAll"); Viewer.ShowVendorLocator = !Viewer.ShowVendorLocator; }
                        else SetFalseValues(sourceBtn.Name);
                        UpdateOneAtTimeSection();
                    }
                    else UpdateSection();
                    break;
                case "btnVendorRemarks":
                    Viewer.ShowVendorRemarks = !Viewer.ShowVendorRemarks;
                    if (temSingle)
                    {
                        if (ShowAll) { ShowAll = !ShowAll; SetFalseValues("btnAll"); Viewer.ShowVendorRemarks = !Viewer.ShowVendorRemarks; }
                        else SetFalseValues(sourceBtn.Name);
                        UpdateOneAtTimeSection();
                    }
                    else UpdateSection();
                    break;
                // The button name and the flag use the spelling Sistem, while the paragraph name
                // in CloseButton_Click uses System. A rename has to keep each side matching its
                // own counterpart.
                case "btnServiceSistemInfo":
                    Viewer.ShowServiceSistemInfo = !Viewer.ShowServiceSistemInfo;
                    if (temSingle)
                    {
                        if (ShowAll) { ShowAll = !ShowAll; SetFalseValues("btnAll"); Viewer.ShowServiceSistemInfo = !Viewer.ShowServiceSistemInfo; }
                        else SetFalseValues(sourceBtn.Name);
                        UpdateOneAtTimeSection();
                    }
                    else UpdateSection();
                    break;
                // The additional itinerary span is filled before the redraw whenever it is empty.
                // Unlike the show all branch, this does not first call IsThereAdditionalItinerary.
                case "btnAdditionalItinerary":
                    Viewer.ShowAdditionalItinerary = !Viewer.ShowAdditionalItinerary;
                    // Loading happens after the flag flip but before any redraw, so the first
                    // display already has content.
                    if (spnAdditionalItineraryLine.Inlines.Count == 0) LoadAdditionalItinerary();
                    if (temSingle)
                    {
                        if (ShowAll) { ShowAll = !ShowAll; SetFalseValues("btnAll"); Viewer.ShowAdditionalItinerary = !Viewer.ShowAdditionalItinerary; }
                        else SetFalseValues(sourceBtn.Name);
                        UpdateOneAtTimeSection();
                    }
                    else UpdateSection();
                    break;
                // Uses the same pattern as btnPhone, applied to the membership flag.
                case "btnMemberShip":
                    Viewer.ShowMemberShip = !Viewer.ShowMemberShip;
                    if (temSingle)
                    {
                        if (ShowAll) { ShowAll = !ShowAll; SetFalseValues("btnAll"); Viewer.ShowMemberShip = !Viewer.ShowMemberShip; }
                        else SetFalseValues(sourceBtn.Name);
                        UpdateOneAtTimeSection();
                    }
                    else UpdateSection();
                    break;
                case "btnEmailAddress":
                    Viewer.ShowEmailAddress = !Viewer.ShowEmailAddress;
                    if (temSingle)
                    {
                        if (ShowAll) { ShowAll = !ShowAll; SetFalseValues("btnAll"); Viewer.ShowEmailAddress = !Viewer.ShowEmailAddress; }
                        else SetFalseValues(sourceBtn.Name);
                        UpdateOneAtTimeSection();
                    }
                    else UpdateSection();
                    break;
                case "btnItineraryRemarks":
                    Viewer.ShowItineraryRemarks = !Viewer.ShowItineraryRemarks;
                    if (temSingle)
                    {
                        if (ShowAll) { ShowAll = !ShowAll; SetFalseValues("btnAll"); Viewer.ShowItineraryRemarks = !Viewer.ShowItineraryRemarks; }
                        else SetFalseValues(sourceBtn.Name);
                        UpdateOneAtTimeSection();
                    }
                    else UpdateSection();
                    break;
                // Tin remarks load here on first use without checking TicketNumbersExists, which
                // the show all branch does check.
                case "btnTinRemarks":
                    Viewer.ShowTinRemarks = !Viewer.ShowTinRemarks;
                    if (spnTinRemarksLine.Inlines.Count == 0)
                    {
                        LoadTinRemarks();
                    }
                    if (temSingle)
                    {
                        if (ShowAll) { ShowAll = !ShowAll; SetFalseValues("btnAll"); Viewer.ShowTinRemarks = !Viewer.ShowTinRemarks; }
                        else SetFalseValues(sourceBtn.Name);
                        UpdateOneAtTimeSection();
                    }
                    else UpdateSection();
                    break;
                // Miscellaneous charges load on first use without checking McoDataExists, which
                // the show all branch does check.
                case "btnMiscellaneous":
                    Viewer.ShowMiscellaneous = !Viewer.ShowMiscellaneous;
                    if (spnMiscellaneousLine.Inlines.Count == 0)
                    {
                        LoadMiscellaneousCharges();
                    }
                    if (temSingle)
                    {
                        if (ShowAll) { ShowAll = !ShowAll; SetFalseValues("btnAll"); Viewer.ShowMiscellaneous = !Viewer.ShowMiscellaneous; }
                        else SetFalseValues(sourceBtn.Name);
                        UpdateOneAtTimeSection();
                    }
                    else UpdateSection();
                    break;
                case "btnSeatData":
                    Viewer.ShowSeatData = !Viewer.ShowSeatData;
                    if (temSingle)
                    {
                        if (ShowAll) { ShowAll = !ShowAll; SetFalseValues("btnAll"); Viewer.ShowSeatData = !Viewer.ShowSeatData; }
                        else SetFalseValues(sourceBtn.Name);
                        UpdateOneAtTimeSection();
                    }
                    else UpdateSection();
                    break;
                // Electronic data loads on first use without the ticket number check used by show
                // all.
                case "btnElectronicData":
                    Viewer.ShowElectronicData = !Viewer.ShowElectronicData;
                    if (spnElectronicDataLine.Inlines.Count == 0)
                    {
                        LoadElectronicData();
                    }
                    if (temSingle)
                    {
                        if (ShowAll) { ShowAll = !ShowAll; SetFalseValues("btnAll"); Viewer.ShowElectronicData = !Viewer.ShowElectronicData; }
                        else SetFalseValues(sourceBtn.Name);
                        UpdateOneAtTimeSection();
                    }
                    else UpdateSection();
                    break;
                // Uses the same pattern as btnPhone, with no preloading.
                case "btnDividedBooking":
                    Viewer.ShowDividedBooking = !Viewer.ShowDividedBooking;
                    if (temSingle)
                    {
                        if (ShowAll) { ShowAll = !ShowAll; SetFalseValues("btnAll"); Viewer.ShowDividedBooking = !Viewer.ShowDividedBooking; }
                        else SetFalseValues(sourceBtn.Name);
                        UpdateOneAtTimeSection();
                    }
                    else UpdateSection();
                    break;
                case "btnReviewBookingItem":
                    Viewer.ShowReviewBookingItem = !Viewer.ShowReviewBookingItem;
                    if (temSingle)
                    {
                        if (ShowAll) { ShowAll = !ShowAll; SetFalseValues("btnAll"); Viewer.ShowReviewBookingItem = !Viewer.ShowReviewBookingItem; }
                        else SetFalseValues(sourceBtn.Name);
                        UpdateOneAtTimeSection();
                    }
                    else UpdateSection();
                    break;
                // Uses the same pattern as btnPhone, applied to the notepad remarks flag.
                case "btnNotepadRemarks":
                    Viewer.ShowNotepadRemarks = !Viewer.ShowNotepadRemarks;
                    if (temSingle)
                    {
                        if (ShowAll) { ShowAll = !ShowAll; SetFalseValues("btnAll"); Viewer.ShowNotepadRemarks = !Viewer.ShowNotepadRemarks; }
                        else SetFalseValues(sourceBtn.Name);
                        UpdateOneAtTimeSection();
                    }
                    else UpdateSection();
                    break;
                case "btnInvoiceRemarks":
                    Viewer.ShowInvoiceRemarks = !Viewer.ShowInvoiceRemarks;
                    if (temSingle)
                    {
                        if (ShowAll) { ShowAll = !ShowAll; SetFalseValues("btnAll"); Viewer.ShowInvoiceRemarks = !Viewer.ShowInvoiceRemarks; }
                        else SetFalseValues(sourceBtn.Name);
                        UpdateOneAtTimeSection();
                    }
                    else UpdateSection();
                    break;
                // The received field loads on first use here without checking
                // BookingFileHaveBeenChanged, which the show all branch does check.
                case "btnReceivedField":
                    Viewer.ShowReceivedField = !Viewer.ShowReceivedField;
                    if (spnReceivedFieldLine.Inlines.Count == 0)
                    {
                        LoadReceivedField();
                    }
                    if (temSingle)
                    {
                        if (ShowAll) { ShowAll = !ShowAll; SetFalseValues("btnAll"); Viewer.ShowReceivedField = !Viewer.ShowReceivedField; }
                        else SetFalseValues(sourceBtn.Name);
                        UpdateOneAtTimeSection();
                    }
                    else UpdateSection();
                    break;
                // Passenger information loads on first use, just as it does in the show all
                // branch, with no data check.
                case "btnPassengerInformation":
                    Viewer.ShowPassengerInfo = !Viewer.ShowPassengerInfo;
                    if (spnPassengerInfoLine.Inlines.Count == 0)
                    {
                        LoadPassengerInformation();
                    }
                    if (temSingle)
                    {
                        if (ShowAll) { ShowAll = !ShowAll; SetFalseValues("btnAll"); Viewer.ShowPassengerInfo = !Viewer.ShowPassengerInfo; }
                        else SetFalseValues(sourceBtn.Name);
                        UpdateOneAtTimeSection();
                    }
                    else UpdateSection();
                    break;
                // Global information, custom check rules and corporate identification below use
                // the plain pattern with no preloading.
                case "btnGlobalInformation":
                    Viewer.ShowGlobalInformation = !Viewer.ShowGlobalInformation;
                    if (temSingle)
                    {
                        if (ShowAll) { ShowAll = !ShowAll; SetFalseValues("btnAll"); Viewer.ShowGlobalInformation = !Viewer.ShowGlobalInformation; }
                        else SetFalseValues(sourceBtn.Name);
                        UpdateOneAtTimeSection();
                    }
                    else UpdateSection();
                    break;
                case "btnCustomCheckRules":
                    Viewer.ShowCustomCheckRules = !Viewer.ShowCustomCheckRules;
                    if (temSingle)
                    {
                        if (ShowAll) { ShowAll = !ShowAll; SetFalseValues("btnAll"); Viewer.ShowCustomCheckRules = !Viewer.ShowCustomCheckRules; }
                        else SetFalseValues(sourceBtn.Name);
                        UpdateOneAtTimeSection();
                    }
                    else UpdateSection();
                    break;
                case "btnCorporateIdentification":
                    Viewer.ShowCorporateIdentification = !Viewer.ShowCorporateIdentification;
                    if (temSingle)
                    {
                        if (ShowAll) { ShowAll = !ShowAll; SetFalseValues("btnAll"); Viewer.ShowCorporateIdentification = !Viewer.ShowCorporateIdentification; }
                        else SetFalseValues(sourceBtn.Name);
                        UpdateOneAtTimeSection();
                    }
                    else UpdateSection();
                    break;
                // A name that matches no case changes no flag and triggers no redraw, but the
                // event is still marked handled below.
                default:
                    break;
            }
            // Marking the event handled stops the routed click from being handled again by
            // handlers further up the element tree.
            e.Handled = true;
        }

        /// <summary>
        /// Compares the initials from history with the initials stored in the link's Tag, ignoring
        /// case, and shows a translated message when they match. In every case the hyperlink is
        /// then replaced by plain text holding the history initials, so the link works only once.
        /// </summary>
        private void AgentCreatedByLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Equals is called on this value, so GetCreatingAgentFromHistory must return a
            // non-null string here.
            string AgentInitialsFromHostory = GetCreatingAgentFromHistory();
            Hyperlink link = (Hyperlink)sender;
            // The direct cast and ToString need the sender to be a Hyperlink with a non-null Tag.
            string AgentInitialBreezeHostoryLine = link.Tag.ToString();

            // The comparison is ordinal and case-insensitive: "ab" matches "AB", but strings that
            // differ in any other way do not.
            if (AgentInitialsFromHostory.Equals(AgentInitialBreezeHostoryLine, StringComparison.OrdinalIgnoreCase))
            {
                object atMsg = TranslationManager.Instance.Translate("AGENT_INITIALS_FROM_HISTORY_MESSAGE");
                App.UIHelper.ShowMessageDialog(atMsg.ToString(), MessageBoxImage.Asterisk);
            }

            // The link is removed and the new run is inserted right after srRecordLocation.
            // srRecordLocation must therefore be an inline of HeaderParagraph, or the insert
            // cannot find its anchor.
            HeaderParagraph.Inlines.Remove(link);
            SmartRun newAgentInitial = new SmartRun();
            // The replacement run shows the initials from history, not the initials from the
            // link's Tag.
            newAgentInitial.BoundText = AgentInitialsFromHostory;
            HeaderParagraph.Inlines.InsertAfter(srRecordLocation, newAgentInitial);
        }

        /// <summary>
        /// Opens the "CustDlg" dialog through Common.ViewPointDialog with the arguments 5 and 0,
        /// and refreshes the document only when the call returns true. Every exception is logged
        /// and then rethrown, so the caller still sees the failure.
        /// </summary>
        private void FormLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only the first argument differs among the three link handlers: 5 here, 4 for the
            // ticket link and 3 for the address link.
            object[] arguments = new object[2];
            arguments[0] = 5;
            arguments[1] = 0;
            try
            {
                if (Common.ViewPointDialog("CustDlg", arguments)) Refresh();
            }
            catch (DesktopUserNotSignedOnException)
            {
                // Each known Desktop exception gets its own verbose log line that names this
                // method. The bare throw rethrows the same exception with its original stack
                // trace.
                Helpers.Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing FormLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Helpers.Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing FormLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Helpers.Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing FormLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Helpers.Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing FormLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Helpers.Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing FormLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (Exception ex)
            {
                // The general Exception clause has to stay last. C# rejects a catch for a derived
                // type that comes after a catch for its base type.
                Helpers.Tracing.LogError(ex, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Opens the same dialog as FormLink with 4 as the first argument, and has the same refresh
        /// and log-then-rethrow behavior.
        /// </summary>
        private void TicketLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            object[] arguments = new object[2];
            arguments[0] = 4;
            arguments[1] = 0;
            try
            {
                // Refresh runs only on a true result, so a dialog that is cancelled or returns
                // false leaves the document as it is.
                if (Common.ViewPointDialog("CustDlg", arguments)) Refresh();
            }
            catch (DesktopUserNotSignedOnException)
            {
                Helpers.Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing TicketLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Helpers.Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing TicketLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Helpers.Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing TicketLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Helpers.Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing TicketLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Helpers.Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing TicketLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (Exception ex)
            {
                // Anything not caught by the clauses above is logged as an error with its full
                // text and then rethrown.
                Helpers.Tracing.LogError(ex, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Opens the same dialog with 3 as the first argument. The refresh and exception handling
        /// match the form and ticket links.
        /// </summary>
        private void AdrsLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            object[] arguments = new object[2];
            arguments[0] = 3;
            arguments[1] = 0;
            try
            {
                // If ViewPointDialog throws, Refresh never runs, because the exception leaves the
                // try block first.
                if (Common.ViewPointDialog("CustDlg", arguments)) Refresh();
            }
            catch (DesktopUserNotSignedOnException)
            {
                Helpers.Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing AdrsLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Helpers.Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing AdrsLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Helpers.Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing AdrsLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Helpers.Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing AdrsLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Helpers.Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing AdrsLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (Exception ex)
            {
                Helpers.Tracing.LogError(ex, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Records the hovered paragraph in para for CloseButton_Click, then appends the shared
        /// Close span to it. The span, the button and the click subscription are all created only
        /// on the first hover and are reused afterwards.
        /// </summary>
        private void Paragraph_MouseEnter(object sender, MouseEventArgs e)
        {
            // The as cast yields null for any sender that is not a SmartParagraph. This handler is
            // only meant to be attached to SmartParagraph elements.
            para = sender as SmartParagraph;
            if (highlightedParagraph == null)
            {
                LineBreak lineBreak = new LineBreak();
                // The button is created once, so CloseButton_Click is subscribed exactly once.
                // Creating a button on every hover would stack up handlers.
                CloseButton = new Button { Content = "Close" };
                CloseButton.Click += new RoutedEventHandler(CloseButton_Click);
                InlineUIContainer inButton = new InlineUIContainer() { Child = CloseButton };
                // Inside the span, a line break comes before the button, so Close appears on its
                // own line under the paragraph's text.
                highlightedParagraph = new Span();
                highlightedParagraph.Inlines.Add(lineBreak);
                highlightedParagraph.Inlines.Add(inButton);
            }
            // The same Span instance moves from paragraph to paragraph. Paragraph_MouseLeave takes
            // it out of the paragraph being left before the next enter adds it somewhere else.
            para.Inlines.Add(highlightedParagraph);
            
        }

        /// <summary>
        /// Flips the flag of the paragraph last recorded in para, chosen by its Name, and then
        /// redraws through UpdateSection. It does not check the single view setting the way the
        /// button handler does.
        /// </summary>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // These are paragraph names, not button names. For example, "TinParagraph" maps to
            // ShowTinRemarks, just as the button "btnTinRemarks" does.
            switch (para.Name)
            {
                case "TicketTimeLimitParagraph":
                    Viewer.ShowTicket = !Viewer.ShowTicket;
                    break;
                case "InvoiceParagraph":
                    Viewer.ShowInvoiceRemarks = !Viewer.ShowInvoiceRemarks;
                    break;
                case "ReviewParagraph":
                    Viewer.ShowReviewBookingItem = !Viewer.ShowReviewBookingItem;
                    break;
                case "PhoneLinesParagraph":
                    Viewer.ShowPhone = !Viewer.ShowPhone;
                    break;
                case "FormOfPaymentsParagraph":
                    Viewer.ShowFormOfPayments = !Viewer.ShowFormOfPayments;
                    break;
                case "AddressDataParagraph":
                    Viewer.ShowAddressData = !Viewer.ShowAddressData;
                    break;
                case "ClientFileParagraph":
                    Viewer.ShowClientFileReference = !Viewer.ShowClientFileReference;
                    break;
                case "NotepadsParagraph":
                    Viewer.ShowNotepadRemarks = !Viewer.ShowNotepadRemarks;
                    break;
                case "ItineraryParagraph":
                    Viewer.ShowItineraryRemarks = !Viewer.ShowItineraryRemarks;
                    break;
                case "FiledFaresParagraph":
                    Viewer.ShowFiledFare = !Viewer.ShowFiledFare;
                    break;
                case "VendorLocatorsParagraph":
                    Viewer.ShowVendorLocator = !Viewer.ShowVendorLocator;
                    break;
                case "VendorRemarksParagraph":
                    Viewer.ShowVendorRemarks = !Viewer.ShowVendorRemarks;
                    break;
                case "ServiceSystemParagraph":
                    Viewer.ShowServiceSistemInfo = !Viewer.ShowServiceSistemInfo;
                    break;
                case "MemberShipParagraph":
                    Viewer.ShowMemberShip = !Viewer.ShowMemberShip;
                    break;
                case "EmailAddressesParagraph":
                    Viewer.ShowEmailAddress = !Viewer.ShowEmailAddress;
                    break;
                case "SeatParagraph":
                    Viewer.ShowSeatData = !Viewer.ShowSeatData;
                    break;
                case "DividedParagraph":
                    Viewer.ShowDividedBooking = !Viewer.ShowDividedBooking;
                    break;
                case "AdditionalItineraryParagraph":
                    Viewer.ShowAdditionalItinerary = !Viewer.ShowAdditionalItinerary;
                    break;
                case "TinParagraph":
                    Viewer.ShowTinRemarks = !Viewer.ShowTinRemarks;
                    break;
                case "MiscellaneousParagraph":
                    Viewer.ShowMiscellaneous = !Viewer.ShowMiscellaneous;
                    break;
                case "ElectronicParagraph":
                    Viewer.ShowElectronicData = !Viewer.ShowElectronicData;
                    break;
                case "ReceivedFieldParagraph":
                    Viewer.ShowReceivedField = !Viewer.ShowReceivedField;
                    break;
                case "PassengerInfoParagraph":
                    Viewer.ShowPassengerInfo = !Viewer.ShowPassengerInfo;
                    break;
                case "GlobalInformationParagraph":
                    Viewer.ShowGlobalInformation = !Viewer.ShowGlobalInformation;
                    break;
                case "CustomCheckRulesParagraph":
                    Viewer.ShowCustomCheckRules = !Viewer.ShowCustomCheckRules;
                    break;
                case "CorporateIdentificationParagraph":
                    Viewer.ShowCorporateIdentification = !Viewer.ShowCorporateIdentification;
                    break;

                // A paragraph whose name is not listed changes no flag, but UpdateSection still
                // runs below.
                default:
                    break;
            }
            UpdateSection();
        }

        /// <summary>
        /// Removes the shared Close span from the paragraph being left, so the same span can be
        /// attached to the next hovered paragraph.
        /// </summary>
        private void Paragraph_MouseLeave(object sender, MouseEventArgs e)
        {
            SmartParagraph paragraph = sender as SmartParagraph;
            paragraph.Inlines.Remove(highlightedParagraph);
        }  
        
        /// <summary>
        /// When the document sits directly inside a FlowDocumentReader that is in Page or TwoPage
        /// mode, the wheel event is marked handled, so the wheel does nothing there. In Scroll
        /// mode, or under any other parent, the event passes through untouched.
        /// </summary>
        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {

            if (this.Parent is FlowDocumentReader)
            {
                FlowDocumentReader parent = (FlowDocumentReader)this.Parent;
                // The check uses the reader's mode at the time of each wheel event, so switching
                // the reader to Scroll mode turns wheel scrolling back on right away.
                if (parent.ViewingMode != FlowDocumentReaderViewingMode.Scroll) e.Handled = true;
            }

        }

    }
}
