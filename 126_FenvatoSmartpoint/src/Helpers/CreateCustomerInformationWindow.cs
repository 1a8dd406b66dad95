/*
 * Opens two modal customer-information dialogs over the current terminal session and pushes their
 * edits back to the host booking file. CustomerInformationWindow builds a dialog around a
 * CustomerInfoViewModel. When that dialog closes after a save, its Closing handler passes a
 * freshly retrieved booking file and the view model's file to
 * BookingFileHelper.IdentifyAndCommitBookingFileChanges, then handles host errors, payment
 * commands and note-pad remarks. ShowCustomerInformation builds a second dialog around a
 * CustomerInformationViewModel kept in a static field, so its Closing handler can send a pending
 * VAN entry and refresh the PNR. A cached booking file from AchBookingHelper supplies data the
 * host retrieve lacks, such as APIS requirements and the cardholder name. Both dialogs use
 * ShowDialog, so each call blocks until its window closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using Fenvato.MvvmHelper;
using Fenvato.Smartpoint.CommonLibrary.Controls.CustomerInformation.Views;
using Fenvato.Smartpoint.CommonLibrary.Controls.CustomerInformation.ViewModels;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Helpers;
using System.Windows.Documents;

namespace Fenvato.Smartpoint.Helpers
{
    /// <summary>
    /// Class to help create customer information window
    /// </summary>
    public static class CreateCustomerInformationWindow
    {
        /// <summary>
        /// The ZF command text
        /// </summary>
        private const string ZF_COMMAND = "ZF/CC/S";

        /// <summary>
        /// The enett van text variable
        /// </summary>
        private const string ENETT_VAN_TEXT = "ENETT VAN:";

        /// <summary>
        /// View model of the dialog opened by ShowCustomerInformation, read by
        /// customerInformationWindow_Closing. Every call shares it, and each time that dialog opens
        /// it is overwritten. It is not cleared on close, so it still refers to the last dialog's
        /// view model afterwards.
        /// </summary>
        private static CustomerInformationViewModel _customerViewModel;

        /// <summary>
        /// Closing handler for the ShowCustomerInformation dialog. It never sets e.Cancel, so the
        /// window always closes. It first sends any pending VAN entry to the host. Then, if the
        /// view model holds a response, it clears the ACH fare-quote-issued flag after a name
        /// change and refreshes the PNR. At the end it detaches itself from the closing window.
        /// </summary>
        private static void customerInformationWindow_Closing(object sender, CancelEventArgs e)
        {
            #region Handling ENET Van status ()
            if (_customerViewModel != null && _customerViewModel.IsENettVanEntry)
            {
                // The VAN entry goes to the host before the refresh further down, so the refresh
                // runs after the host has received it.
                CoreHelper.Instance.SendHostCommand(_customerViewModel.GetAndClearEnettVanEntry(), UIHelper.Instance.CurrentTEControl, true);
            }
            #endregion

            if (_customerViewModel != null && _customerViewModel.Response != null)
            {
                if (_customerViewModel.IsNameChangeEntry)
                {
                    AchBookingHelper.Instance.SetAchFareQuoteIssued(false);
                }

                //Refresh the pnr
                RefreshPNR();
            }

            // The handler is removed only when the sender is an ISmartDialogWindow. For any other
            // sender the method returns with the handler still attached.
            ISmartDialogWindow window = sender as ISmartDialogWindow;
            if (window == null)
            {
                return;
            }

            // Remove the event
            window.Closing -= customerInformationWindow_Closing;
        }

        /// <summary>
        ///   Closing event of the customer information window
        /// </summary>
        /// <param name="sender"> sender object</param>
        /// <param name="e"> event arguments</param>
        private static void OnCustomerInformationWindowClosing(object sender, CancelEventArgs e)
        {
            // There are three outcomes. If nothing was saved and CanClose refuses, the close is
            // cancelled. If nothing was saved and CanClose allows it, the handler detaches and the
            // window closes. If OK saved changes, they are committed to the host and
            // HandleAndShowErrors decides whether the close is cancelled. Each guard below returns
            // without cancelling when the window, its content or its data context is not of the
            // expected type.
            var window = sender as ISmartDialogWindow;
            if (window == null || window.Content == null)
            {
                return;
            }

            var customerInfoView = window.Content as CustomerInformationView;
            if (customerInfoView == null)
            {
                return;
            }

            var customerInfoViewModel = customerInfoView.DataContext as CustomerInfoViewModel;
            if (customerInfoViewModel == null)
            {
                return;
            }

            // CanClose is consulted only when nothing was saved. When it returns false, e.Cancel
            // keeps the dialog open and the handler stays attached for the next attempt.
            if (!customerInfoViewModel.ChangesSavedToBookingFile && !customerInfoViewModel.CanClose())
            {
                e.Cancel = true;
            }
            else if (customerInfoViewModel.ChangesSavedToBookingFile) //clicked on OK button
            {
                // The view model's file is captured before anything is sent. GetBookingFile
                // further down retrieves the file again after the VAN command, and the two are
                // compared by reference.
                BookingFile originalBookingFile = customerInfoViewModel.BookingFile;

                // Because the flag is reset here, a close attempt that follows a host error goes
                // back through CanClose unless OK is pressed again.
                customerInfoViewModel.ChangesSavedToBookingFile = false; //reset it, so that the next time it's not processed again in SaveChanges

                #region Saving ENETT VAN on live file (#89729) ( #91722 / #91980)
                // The VAN command is skipped once IsENettVanSavedToHost is true. That flag is set
                // only after an item number is read back from the terminal, so if none is found
                // the command is sent again on the next save.
                if (!customerInfoViewModel.IsENettVanSavedToHost && !string.IsNullOrWhiteSpace(customerInfoViewModel.ENettVanHostCommand))
                {
                    // Send the command to the terminal
                    CoreHelper.Instance.SendHostCommand(customerInfoViewModel.ENettVanHostCommand, UIHelper.Instance.CurrentTEControl, true);

                    // Retrieve the battle field content 
                    ReadOnlyCollection<string> terminalLineList = UIHelper.Instance.GetLinesFromTerminal(UIHelper.Instance.CurrentTEControl);

                    // Set enet transaction id 
                    foreach (string terminalLine in terminalLineList)
                    {
                        // Every terminal line that starts with ENETT_VAN_TEXT is parsed. If
                        // several lines match, each item number found sends its own security-code
                        // command.
                        if (terminalLine.StartsWith(ENETT_VAN_TEXT))
                        {
                            // Set text field regex  
                            const string ItemNumbRegexStr = @"(?<ITEM_NUM>\d*)$";
                            // Captures the run of digits at the very end of the text between the
                            // first and second colon. For the line "ENETT VAN: 12345" that text is
                            // " 12345" and ITEM_NUM is "12345". When the text ends in a non-digit,
                            // the pattern still succeeds with an empty capture, which the
                            // emptiness check below skips.
                            var itemNumRegex = new Regex(ItemNumbRegexStr);

                            // Parse the item number
                            Match itemNumMtch = itemNumRegex.Match(terminalLine.Split(':')[1]);

                            if (itemNumMtch.Success)
                            {
                                string itemNumVal = itemNumMtch.Groups["ITEM_NUM"] != null ? itemNumMtch.Groups["ITEM_NUM"].ToString() : string.Empty;

                                if (!string.IsNullOrEmpty(itemNumVal))
                                {
                                    // The item number is passed as the security code with
                                    // isEnettVan true. SetCreditCardSecurityCodeInTAS uses it only
                                    // when the booking file carries no card security code of its
                                    // own.
                                    SetCreditCardSecurityCodeInTAS(originalBookingFile, itemNumVal, true);
                                    customerInfoViewModel.IsENettVanSavedToHost = true;
                                }
                            }
                        }
                    }
                }
                #endregion

                // Retrieved after the VAN command so that this file comes from the host after that
                // command. This object is both compared with the view model's file and passed to
                // the commit below.
                BookingFile editedBookingFile = GetBookingFile();

                // Set the Credit Card Holder name as it is not returned during PNR retrieve command
                LoadCreditCardHolderNameFromCachedBookingFile(editedBookingFile);

                // Cancel the changing events if the edited Booking file is null or the same refance of original Booking file
                if (editedBookingFile == originalBookingFile || originalBookingFile == null)
                {
                    // Returning here leaves e.Cancel false, so the window closes with no commit,
                    // cache update, remark or payment command.
                    return;
                }

                // The direct cast requires the connection's factory to be an
                // ElsavanDesktopFactory, and the same object is then passed to the commit as the
                // ITransaction. ClearTransaction is called on it before the commit uses it.
                var communicationFactory = (ElsavanDesktopFactory)UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;
                communicationFactory.ClearTransaction();

                BookingFileHelperChangeResult result = BookingFileHelper.IdentifyAndCommitBookingFileChanges(editedBookingFile, originalBookingFile, (ITransaction)communicationFactory, UIHelper.Instance.CurrentTEControl.Gds);

                // HandleAndShowErrors may set e.Cancel to keep the dialog open. The steps after it
                // still run whether or not the host reported errors.
                HandleAndShowErrors(e, window, customerInfoViewModel, result);
                // The cache takes the view model's form of payment here.
                // LoadCreditCardHolderNameFromCachedBookingFile later reads the cardholder name
                // back from it on retrieves.
                SaveCreditCardToCachedBookingFile(originalBookingFile);
                RefreshPNR();
                // The PNR is refreshed before this step because it reads the current booking
                // file's remarks. It is refreshed again afterwards so the terminal shows the
                // remark that may have been added.
                HanldeEnnetTASNotePadRemarks(customerInfoViewModel.ENettVanHostCommand);
                RefreshPNR();

                // Runs last, after both refreshes, with the view model's file and the commit
                // result. It acts only when the result reports form-of-payment changes.
                SaveFOPDetailsToTAS(originalBookingFile, result);
            }
            else
            {
                // This branch runs when nothing was saved and CanClose allowed the close.
                // Detaching lets the window close without running this handler again.
                window.Closing -= OnCustomerInformationWindowClosing; // when it is changes saved, want the window to close
            }
        }

        /// <summary>
        /// Adds one note-pad remark that pairs a number from the highest-numbered remark flagged
        /// IsForEnett with the P2, S2 and M2 parts of the VAN command. For example, the command
        /// "A/P2X/S2Y/B" keeps "P2X" and "S2Y". If that remark reads "REF 12.34", the note becomes
        /// "RMK TASS 200/12.34/P2X/S2Y APPLY ASAP". Nothing is added when the command is empty,
        /// none of its parts qualify, no flagged remark exists, or the pattern finds no match.
        /// </summary>
        private static void HanldeEnnetTASNotePadRemarks(string enettCommandText)
        {
            if (string.IsNullOrEmpty(enettCommandText))
            {
                return;
            }

            string[] commandList = enettCommandText.Split('/');
            List<string> filteredList = new List<string>();

            foreach (var item in commandList)
            {
                if (item.StartsWith("P2") || item.StartsWith("S2") || item.StartsWith("M2"))
                {
                    filteredList.Add(item);
                }
            }

            if (filteredList.Count == 0)
            {
                return;
            }

            // The pattern needs digits, then any single character, then digits. Only the first
            // match in the remark text is used.
            Regex commandRegex = new Regex(@"(\d+.\d+)");
            // Reads the booking file the PNR helper holds. In the closing handler, RefreshPNR runs
            // just before this method.
            var currentBookingFile = PnrHelper.Instance.GetCurrentBookingFile(UIHelper.Instance.CurrentTEControl.Connection);
            var commandRemarkList = currentBookingFile.Remarks.Where(r => r.IsForEnett);
            if (commandRemarkList != null)
            {
                // The remark with the highest Number is the only one inspected.
                var lastCommandRemark = commandRemarkList.OrderByDescending(i => i.Number).FirstOrDefault();

                // If that top remark itself starts with P2, S2 or M2, the method adds nothing
                // rather than looking further down the list.
                if (lastCommandRemark == null || lastCommandRemark.Text.StartsWith("P2") || lastCommandRemark.Text.StartsWith("S2") || lastCommandRemark.Text.StartsWith("M2"))
                {
                    return;
                }

                MatchCollection matchs = commandRegex.Matches(lastCommandRemark.Text);
                if (matchs.Count > 0)
                {
                    string commandNumber = matchs[0].Value;
                    string noteText = string.Format("RMK TASS 200/{0}/{1} APPLY ASAP", commandNumber, string.Join("/", filteredList));
                    AddNotePadRemarks(noteText);
                }
            }
        }

        private static void AddNotePadRemarks(string remark)
        {
            // Builds a General remark and sends it in a transaction request on the current
            // connection straight away, separately from the commit made in the closing handler.
            BookingFileRemark remarkObject = new BookingFileRemark();
            remarkObject.RemarkType = RemarkType.General;
            remarkObject.Text = remark;
            ElsavanDesktopFactory factry = (ElsavanDesktopFactory)UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;
            if (factry != null)
            {
                factry.AddNodeToTransaction(remarkObject, TransactionAction.Add);
                BookingFileResponse ret = factry.SendTransactionRequest();
            }
        }

        /// <summary>
        /// With host errors, it shows the cleaned message in the dialog and flags the item whose ID
        /// matches ViewModelInErrorIdentifier on the tab named by CustomerInformationTabInError. It
        /// then switches to that tab and cancels the close. Without host errors, it detaches the
        /// closing handler so the window can close.
        /// </summary>
        private static void HandleAndShowErrors(CancelEventArgs e, ISmartDialogWindow window, CustomerInfoViewModel customerInfoViewModel, BookingFileHelperChangeResult bookingFileChangeResult)
        {
            if (bookingFileChangeResult.HasHostErrors)
            {
                string errorMessage = CleanErrors(bookingFileChangeResult.Error);
                if (!string.IsNullOrWhiteSpace(errorMessage))
                {
                    errorMessage = "Error from your selection" + Environment.NewLine + errorMessage;
                    // A fresh GUID is used as the message identifier on each failure.
                    customerInfoViewModel.AddValidationMessage(new ValidationMessage(ValidationMessageType.EntryError, errorMessage, Guid.NewGuid().ToString()), true);
                }

                // A tab not listed in this switch flags nothing, but that tab is still selected
                // and the close is still cancelled.
                switch (bookingFileChangeResult.CustomerInformationTabInError)
                {
                    case CustomerInformationTabs.Name:
                        // SetHasHostError ignores null, so an ID that matches nothing on a tab
                        // leaves that tab's items unflagged.
                        SetHasHostError(customerInfoViewModel.Passengers.FirstOrDefault(p => p.ID == bookingFileChangeResult.ViewModelInErrorIdentifier));
                        break;
                    case CustomerInformationTabs.Loyalty:
                        // Every passenger's loyalty items are searched, because the result carries
                        // only an item ID, not the passenger.
                        foreach (PassengerViewModel passenger in customerInfoViewModel.Passengers)
                        {
                            SetHasHostError(passenger.LoyaltyViewModels.FirstOrDefault(p => p.ID == bookingFileChangeResult.ViewModelInErrorIdentifier));
                        }

                        break;
                    case CustomerInformationTabs.Contacts:
                        // The ID is looked up in both the email and the phone lists, and whichever
                        // list holds it gets the flag.
                        SetHasHostError(customerInfoViewModel.EmailAddresses.FirstOrDefault(p => p.ID == bookingFileChangeResult.ViewModelInErrorIdentifier));
                        SetHasHostError(customerInfoViewModel.PhoneNumbers.FirstOrDefault(p => p.ID == bookingFileChangeResult.ViewModelInErrorIdentifier));
                        break;
                    case CustomerInformationTabs.Address:
                        SetHasHostError(customerInfoViewModel.Addresses.FirstOrDefault(p => p.ID == bookingFileChangeResult.ViewModelInErrorIdentifier));
                        break;
                    case CustomerInformationTabs.Ticketing:
                        SetHasHostError(customerInfoViewModel.TicketingViewModels.FirstOrDefault(p => p.ID == bookingFileChangeResult.ViewModelInErrorIdentifier));
                        break;
                    case CustomerInformationTabs.Payment:
                        SetHasHostError(customerInfoViewModel.PaymentViewModels.FirstOrDefault(p => p.ID == bookingFileChangeResult.ViewModelInErrorIdentifier));
                        break;
                    case CustomerInformationTabs.Security:
                        foreach (PassengerViewModel passenger in customerInfoViewModel.Passengers)
                        {
                            // SecureFlightInfo is checked first. Only when it does not match are
                            // that passenger's document lists and the two address objects searched
                            // for the same ID.
                            if (passenger.SecurityViewModel.SecureFlightInfo.ID == bookingFileChangeResult.ViewModelInErrorIdentifier)
                            {
                                SetHasHostError(passenger.SecurityViewModel.SecureFlightInfo);
                            }
                            else
                            {
                                SetHasHostError(passenger.SecurityViewModel.PrimaryDocuments.FirstOrDefault(p => p.ID == bookingFileChangeResult.ViewModelInErrorIdentifier));
                                SetHasHostError(passenger.SecurityViewModel.SecondaryDocuments.FirstOrDefault(p => p.ID == bookingFileChangeResult.ViewModelInErrorIdentifier));
                                if (passenger.SecurityViewModel.HomeAddressInfo.ID == bookingFileChangeResult.ViewModelInErrorIdentifier)
                                {
                                    SetHasHostError(passenger.SecurityViewModel.HomeAddressInfo);
                                }

                                if (passenger.SecurityViewModel.DestinationAddressInfo.ID == bookingFileChangeResult.ViewModelInErrorIdentifier)
                                {
                                    SetHasHostError(passenger.SecurityViewModel.DestinationAddressInfo);
                                }
                            }
                        }

                        break;
                }

                // The enum value serves directly as the tab index, just as in the
                // CustomerInformationWindow overload that takes a CustomerInformationTabs.
                customerInfoViewModel.SelectedCustomerInformationTabIndex = (short)bookingFileChangeResult.CustomerInformationTabInError;
                // Cancelling keeps the dialog open with the handler still attached, so pressing OK
                // again repeats the whole save path.
                e.Cancel = true;
            }
            else
            {
                // Remove the event. The window needs to be closed.
                window.Closing -= OnCustomerInformationWindowClosing;
            }
        }

        /// <summary>
        /// Removes every occurrence of the no-availability resource text and returns what remains.
        /// If only whitespace is left, it returns the ERROR_ON_HOST text instead. For example, "A"
        /// + NewLine + that text becomes "A" + NewLine after removal, and the trailing-NewLine step
        /// then leaves "A". An error made only of that text ends up empty and is replaced.
        /// </summary>
        private static string CleanErrors(string finalError)
        {
            //Removing "No availability" host errors.
            string availabilityError = Resources.ERROR_NO_AVAILABILITY_FOR_THIS_REQUEST;
            if (finalError.Contains(availabilityError))
            {
                int indexOf = finalError.IndexOf(availabilityError);
                // After each removal the string is searched again from the start, so the loop ends
                // only when no occurrence is left.
                while (indexOf >= 0)
                {
                    finalError = finalError.Remove(indexOf, availabilityError.Length);
                    if (finalError.StartsWith(Environment.NewLine))
                    {
                        finalError = finalError.Remove(0, 2);
                    }

                    if (finalError.EndsWith(Environment.NewLine))
                    {
                        finalError = finalError.Remove(finalError.IndexOf(Environment.NewLine));
                    }

                    indexOf = finalError.IndexOf(availabilityError);
                }
            }

            // A whitespace-only result falls back to the generic host message, so the caller gets
            // text to show instead of a blank.
            if (finalError.Trim() == string.Empty)
            {
                finalError = Resources.ERROR_ON_HOST;
            }

            return finalError;
        }

        /// <summary>
        /// Chooses one of two host steps for a changed form of payment. ACH, or Agent with an
        /// agency billing identifier, gets the full command built by GetFOPCommand. Any other
        /// changed payment goes to SetCreditCardSecurityCodeInTAS. Nothing is sent when there are
        /// no form-of-payment changes or when an argument is null.
        /// </summary>
        private static void SaveFOPDetailsToTAS(BookingFile editedBookingFile, BookingFileHelperChangeResult bookingFileChangeResult)
        {
            if (bookingFileChangeResult == null || editedBookingFile == null)
            {
                return;
            }

            // As we are not getting proper value from Booking file we need to save FOP details manually
            // "FE*F1|5/MC/<card number>/<expiry>/NAME"
            if (bookingFileChangeResult.HasFormOfPaymentChanges &&
                editedBookingFile.FormOfPayment != null &&
                (editedBookingFile.FormOfPayment.TypeOfPayment == TypeOfPayment.Ach ||
                (editedBookingFile.FormOfPayment.TypeOfPayment == TypeOfPayment.Agent && !string.IsNullOrEmpty(editedBookingFile.FormOfPayment.AgencyBillingIdentifier))))
            {
                // Retrieve the FOP details command
                string fopCommand = GetFOPCommand(editedBookingFile);

                // Send the command to the terminal
                SendFOPCommandToTAS(fopCommand);
            }
            // "FE*F1|@"
            else if (bookingFileChangeResult.HasFormOfPaymentChanges)
            {
                // No security code is passed here, so the command uses the card security code
                // stored on the edited file.
                SetCreditCardSecurityCodeInTAS(editedBookingFile);
            }
        }

        /// <summary>
        /// Method to Set Credit Card Security Code In Enett Van
        /// </summary>
        /// <param name="editedBookingFile">User edited booking file</param>
        private static void SetCreditCardSecurityCodeInTAS(BookingFile editedBookingFile, string securityCode = null, bool isEnettVan = false)
        {
            // Check any ACH segments in PNR
            bool hasAchSegments = CustomerInfoHelper.HasOneOrMoreAchSegments(editedBookingFile.AirSegments);

            // Sends ZF_COMMAND followed by a security code. This happens only when the edited file
            // has at least one ACH segment and a freshly retrieved file shows a credit-card or ACH
            // payment. The code comes from the edited file's FormOfPayment. The securityCode
            // argument replaces it only when isEnettVan is true and that stored code is empty.
            if (hasAchSegments)
            {
                // Fetch updated  file because TAS key and PNR response doesn't contain credit card type and number 
                BookingFile currentUpdatedBookingFile = GetBookingFile();

                // Check Payment is CC or ACH
                if (currentUpdatedBookingFile.FormOfPayment != null && (currentUpdatedBookingFile.FormOfPayment.TypeOfPayment == TypeOfPayment.CreditCard || currentUpdatedBookingFile.FormOfPayment.TypeOfPayment == TypeOfPayment.Ach))
                {
                    // Append credit card command with entered security code
                    string commandText = ZF_COMMAND + (string.IsNullOrEmpty(editedBookingFile.FormOfPayment.CardSecurityCode) && isEnettVan ? securityCode : editedBookingFile.FormOfPayment.CardSecurityCode);

                    // With a null or empty code appended, the text is exactly ZF_COMMAND, and
                    // nothing is sent.
                    if (commandText.Trim() == ZF_COMMAND)
                    {
                        return;
                    }

                    // On the VAN path the current screen is read before sending, and the command
                    // goes through SendTerminalCommand. The display is then rebuilt from the old
                    // lines followed by the response. The other path sends through SendHostCommand
                    // instead.
                    if (isEnettVan)
                    {
                        ReadOnlyCollection<string> bfDisplay = UIHelper.Instance.GetLinesFromTerminal(UIHelper.Instance.CurrentTEControl);

                        // Send the host command 
                        var communicationFactory = (ElsavanDesktopFactory)UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;
                        ReadOnlyCollection<string> result = communicationFactory.SendTerminalCommand(commandText);

                        SmartParagraph smartParagraph = new SmartParagraph();

                        foreach (string terminalLine in bfDisplay)
                        {
                            // Lines equal to the SOM marker are left out of the rebuilt display.
                            // All other lines keep their order, each followed by a LineBreak.
                            if (terminalLine.Trim().Equals(CoreHelper.Instance.SOM))
                            {
                                continue;
                            }

                            smartParagraph.Inlines.Add(terminalLine);
                            smartParagraph.Inlines.Add(new LineBreak());
                        }

                        foreach (var item in result)
                        {
                            smartParagraph.Inlines.Add(item);
                            smartParagraph.Inlines.Add(new LineBreak());
                        }

                        // Set the display 
                        UIHelper.Instance.SetTerminalContent(UIHelper.Instance.CurrentTEControl, smartParagraph, true);
                    }
                    else
                    {
                        // Send the host command 
                        CoreHelper.Instance.SendHostCommand(commandText, UIHelper.Instance.CurrentTEControl, true, true);
                    }
                }
            }
        }

        /// <summary>
        /// Method to send FOP command to TAS
        /// </summary>
        private static void SendFOPCommandToTAS(string command)
        {
            // Send the host command 
            CoreHelper.Instance.SendHostCommand(command, UIHelper.Instance.CurrentTEControl, true, true);
        }

        /// <summary>
        /// Method to return Payment Code as per payment type
        /// </summary>
        /// <param name="fop">FOP object</param>
        /// <returns> Payment Code </returns>
        public static string GetPaymentTypeCode(FormOfPayment fop)
        {
            // Get the payment mode
            switch (fop.TypeOfPayment)
            {
                // Maps the payment type to the code that GetFOPCommand places after "F1|". Agent
                // gets a code only with a non-empty AgencyBillingIdentifier. Any other type, or
                // Agent without an identifier, returns an empty string.
                case TypeOfPayment.CreditCard:
                    return "MC";

                case TypeOfPayment.Ach:
                    return "AX";

                case TypeOfPayment.Agent:
                    if (!string.IsNullOrEmpty(fop.AgencyBillingIdentifier))
                    {
                        return "IM";
                    }

                    break;

                default:
                    break;
            }

            // Return empty string
            return string.Empty;
        }

        /// <summary>
        /// Method to frame the FOP command as per payment type
        /// </summary>
        /// <param name="bookingFile"> booking file instance </param>
        /// <returns> command to be sent to terminal </returns>
        private static string GetFOPCommand(BookingFile bookingFile)
        {
            // Builds "F1|" plus five pieces, then collapses "//" to "/". Agent example: identifier
            // "123" with password "PW" gives "F1|IM/123/PW", and with no password "F1|IM/123". ACH
            // example: issuer "AB", number "1234", expiry "0130", security code "999" and
            // cardholder "X Y" give "F1|AX/AB1234//EXP/0130/TAS/999/NAME/X Y". The Replace then
            // turns the "//" before EXP into "/".
            string commandText = string.Empty;

            // Get the payment code
            string paymentCode = GetPaymentTypeCode(bookingFile.FormOfPayment);

            // Check the payment code 
            if (string.IsNullOrEmpty(paymentCode))
            {
                // Payment types without a code produce an empty command.
                return string.Empty;
            }

            // Get the FOP command
            commandText = "F1|{0}{1}{2}{3}{4}";

            if (bookingFile.FormOfPayment.TypeOfPayment == TypeOfPayment.Agent && !string.IsNullOrEmpty(bookingFile.FormOfPayment.AgencyBillingIdentifier))
            {
                commandText = string.Format(commandText, paymentCode + "/", bookingFile.FormOfPayment.AgencyBillingIdentifier, string.IsNullOrEmpty(bookingFile.FormOfPayment.AgencyBillingPassword) ? string.Empty : "/" + bookingFile.FormOfPayment.AgencyBillingPassword, string.Empty, string.Empty).Trim();
            }
            else
            {
                // The cardholder part is omitted only when CreditCardCardholder is exactly empty.
                // The expiry and TAS parts are always present, so an empty security code gives
                // "TAS/" meeting "/NAME/", and the Replace below leaves "TAS/NAME/".
                commandText = string.Format(commandText, paymentCode + "/", bookingFile.FormOfPayment.IssuerCode + bookingFile.FormOfPayment.CreditCardNumber + "/", "/EXP/" + bookingFile.FormOfPayment.CreditCardExpirationString + "/", "TAS/" + bookingFile.FormOfPayment.CardSecurityCode, bookingFile.FormOfPayment.CreditCardCardholder == string.Empty ? string.Empty : "/NAME/" + bookingFile.FormOfPayment.CreditCardCardholder).Trim();
            }

            // Replace works left to right on non-overlapping pairs, so a run of three slashes
            // becomes two.
            commandText = commandText.Replace("//", "/");

            return commandText;
        }

        /// <summary>
        /// Creates the customer information window.
        /// </summary>
        /// <param name="tab">The tab.</param>
        public static void CustomerInformationWindow(CustomerInformationTabs tab, bool showGenericErrorMessage = false, CustomerInfoViewModel defaultCustomerInfoViewModel = null)
        {
            // The enum value is converted straight to the tab index.
            CustomerInformationWindow(Convert.ToInt32(tab), showGenericErrorMessage, defaultCustomerInfoViewModel);
        }

        /// <summary>
        /// Opens the editable dialog on the given tab after retrieving the host booking file, and
        /// refuses group PNRs with a warning. The file is filled in from the cache before the view
        /// model gets it. The save itself happens in the modal dialog's Closing handler.
        /// </summary>
        public static void CustomerInformationWindow(int tabIndex, bool showGenericErrorMessage = false, CustomerInfoViewModel defaultCustomerInfoViewModel = null)
        {
            BookingFile bookingFile = GetBookingFile();

            if (bookingFile == null || bookingFile.Passengers == null)
            {
                return;
            }

            // Only passengers whose IsGroup equals true count as a group.
            bool pnrIsAGroup = bookingFile.Passengers.Any(p => p.IsGroup == true);

            if (pnrIsAGroup)
            {
                UIHelper.Instance.ShowMessageBox(Properties.Resources.CI_GROUP_PNR_MESSAGE, MessageBoxImage.Warning);
                return;
            }

            // Loading APIS data which is parsed in repos parser
            SyncAPISRequiremensWithCachedBookingFile(bookingFile);

            // Loading Credit card holder name data which is parsed in repos parser
            LoadCreditCardHolderNameFromCachedBookingFile(bookingFile);

            var customerInformationWindow = UIHelper.Instance.CreateNewSmartDialogWindow("CustomerInformationWindowName");
            customerInformationWindow.Title = Properties.Resources.CUSTOMER_INFORMATION_WINDOW_TITLE;
            customerInformationWindow.ResizeMode = ResizeMode.NoResize;
            customerInformationWindow.SizeToContent = SizeToContent.WidthAndHeight;

            // The owner is the window hosting the current terminal, so CenterOwner places the
            // dialog over it.
            customerInformationWindow.Owner = UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentTEControl.SmartTerminalWindow);
            customerInformationWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var customerInfoView = new CustomerInformationView();
            customerInformationWindow.Content = customerInfoView;

            // A new RetrieveUserInput is created for each call but is used only when a view model
            // is built here.
            var retriever = new RetrieveUserInput();
            CustomerInfoViewModel customerInfoViewModel = null;

            // A supplied view model is used as is, so at close its own booking file is the one
            // compared, not the file retrieved above.
            if (defaultCustomerInfoViewModel != null)
            {
                customerInfoViewModel = defaultCustomerInfoViewModel;
            }
            else
            {
                // The currency defaults to USD. It takes the agency country's currency code only
                // when the agency, its country and that currency are all present.
                var currencyCode = "USD";
                var currentAgency = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentAgencyInformation;
                if (currentAgency != null && currentAgency.Country != null && currentAgency.Country.Currency != null)
                {
                    currencyCode = currentAgency.Country.Currency.Code;
                }

                // The view model receives the filled-in booking file and whether an ACH fare quote
                // has already been performed.
                customerInfoViewModel = new CustomerInfoViewModel(UIHelper.Instance.CurrentTEControl.Gds, currencyCode, bookingFile, true, retriever, AchBookingHelper.Instance.HasAchFareQuoteBeenPerformed());
            }

            // The tab index is set after either source, so it overrides whatever tab a supplied
            // view model had selected.
            customerInfoViewModel.SelectedCustomerInformationTabIndex = tabIndex;

            if (showGenericErrorMessage)
            {
                // FirstInvalidViewModel is read from the CustomerInfoViewModel type, not from this
                // instance. It is flagged only when it is not null.
                customerInfoViewModel.AddGenericErrorValidationMessage();
                SetHasHostError(CustomerInfoViewModel.FirstInvalidViewModel);
            }

            customerInfoView.DataContext = customerInfoViewModel;
            // ShowDialog below blocks until the window actually closes, which this handler may
            // postpone by cancelling.
            customerInformationWindow.Closing += OnCustomerInformationWindowClosing;

            bool? result = customerInformationWindow.ShowDialog();
        }

        /// <summary>
        /// Opens the second dialog, built from CustomerInformationControl and a
        /// CustomerInformationViewModel loaded through LoadData with the factory, the booking file,
        /// 0 and the GDS. Unlike CustomerInformationWindow, it has no group check and no cardholder
        /// loading, and its Closing handler never cancels.
        /// </summary>
        public static void ShowCustomerInformation()
        {
            // Hitting command 
            BookingFile bookingFile = GetBookingFile();

            if (bookingFile == null || bookingFile.Passengers == null)
            {
                return;
            }

            // Loading APIS data which is parsed in repos parser
            SyncAPISRequiremensWithCachedBookingFile(bookingFile);

            var gds = UIHelper.Instance.CurrentTEControl.Gds;
            var customerInformationWindow = UIHelper.Instance.CreateNewSmartDialogWindow("CustomerInformationWindowName");
            customerInformationWindow.Title = Properties.Resources.CUSTOMER_INFORMATION_WINDOW_TITLE;
            customerInformationWindow.ResizeMode = ResizeMode.NoResize;
            customerInformationWindow.SizeToContent = SizeToContent.WidthAndHeight;

            customerInformationWindow.Owner = UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentTEControl.SmartTerminalWindow);

            var customerInfoView = new CustomerInformationControl();
            var customerInfoViewModel = new CustomerInformationViewModel();
            var communicationFactory = (ElsavanDesktopFactory)UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;
            customerInfoViewModel.LoadData(communicationFactory, bookingFile, 0, gds);
            customerInformationWindow.Content = customerInfoView;
            customerInfoView.DataContext = customerInfoViewModel;

            customerInformationWindow.Owner = UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentTEControl.SmartTerminalWindow);
            // CenterScreen is set here, so this dialog appears centred on the screen rather than
            // over its owner.
            customerInformationWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            customerInformationWindow.ResizeMode = ResizeMode.NoResize;

            // Storing locally to close on Booking file change
            _customerViewModel = customerInfoViewModel;

            // The view model is stored before ShowDialog because the Closing handler reads it from
            // the static field, not from the window.
            customerInformationWindow.Closing += customerInformationWindow_Closing;

            // Open the window
            bool? result = customerInformationWindow.ShowDialog();
        }

        /// <summary>
        /// Fetches the booking file.
        /// </summary>
        /// <returns>Returns a valid BookingFile object</returns>
        private static BookingFile GetBookingFile()
        {
            // Each call asks the connection's factory for the current booking file. The closing
            // handler compares the result by reference with the view model's file.
            var communicationFactory = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;
            return communicationFactory.RetrieveCurrentBookingFile();
        }

        /// <summary>
        /// Errors from the refresh are shown in a message box instead of propagating, so the
        /// closing handlers carry on after a failed refresh.
        /// </summary>
        private static void RefreshPNR()
        {
            try
            {
                //refresh PNR to get updated data
                PnrHelper.Instance.RefreshCurrentBookingFile(true, UIHelper.Instance.CurrentTEControl);
            }
            catch (Exception ex)
            {
                UIHelper.Instance.ShowMessageBox(ex.Message, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// A method to sync the APIS requirement details with current booking file
        /// </summary>
        /// <param name="currentBookingFile">BookingFile</param>
        private static void SyncAPISRequiremensWithCachedBookingFile(BookingFile currentBookingFile)
        {
            // Fetching Cached booking file
            BookingFile cachedBookingFile = AchBookingHelper.Instance.GetCachedBookingData();
            // Copies APISRequirement from each matching cached segment onto the passed file's
            // segments, changing that file in place. Segments with no cached match keep what they
            // had.
            foreach (var item in currentBookingFile.AirSegments)
            {
                // Fetching current matching segment with item
                var matchingSegment = GetSegmentFromCollection(cachedBookingFile.AirSegments, item);

                // Check whether we have received matching segment from cached data or not
                if (matchingSegment != null)
                {
                    item.APISRequirement = matchingSegment.APISRequirement;
                }
            }
        }

        /// <summary>
        /// A method to get the expected segment from AirSegments
        /// </summary>
        /// <param name="airSegments">collection of AirSegments</param>
        /// <param name="airSegmentToSearch">airSegmentToSearch</param>
        /// <returns>filtered air segment</returns>
        private static AirSegment GetSegmentFromCollection(IEnumerable<AirSegment> airSegments, AirSegment airSegmentToSearch)
        {
            // A segment matches when carrier code, flight number, origin, destination and booking
            // class are equal and the start and end fall on the same calendar dates, ignoring
            // times. If several cached segments match, the last one is returned. If none match,
            // the result is null.
            var airSegment = airSegments.LastOrDefault(segment => (
                    segment.Carrier.Code == airSegmentToSearch.Carrier.Code &&
                    segment.FlightNumber == airSegmentToSearch.FlightNumber &&
                    segment.Origin.Code == airSegmentToSearch.Origin.Code &&
                    segment.Destination.Code == airSegmentToSearch.Destination.Code &&
                    segment.BookingClass == airSegmentToSearch.BookingClass &&
                    segment.StartDateTime.Date == airSegmentToSearch.StartDateTime.Date &&
                    segment.EndDateTime.Date == airSegmentToSearch.EndDateTime.Date));

            return airSegment;
        }

        /// <summary>
        /// Loading the credit card holder name from cached boking file, as it is not sent by host during PNR retrieve
        /// </summary>
        /// <param name="currentBookingFile">current booking file object</param>
        private static void LoadCreditCardHolderNameFromCachedBookingFile(BookingFile currentBookingFile)
        {
            // Fetching Cached booking file
            BookingFile cachedBookingFile = AchBookingHelper.Instance.GetCachedBookingData();

            // Check FOP is not null and credit card holder is not empty in cached booking file
            if (cachedBookingFile.FormOfPayment != null && !string.IsNullOrWhiteSpace(cachedBookingFile.FormOfPayment.CreditCardCardholder))
            {
                // As we are setting the credit card holder name in edit mode , we need to replace old edit mode FOP object otherwise it will not set during GF command
                if (currentBookingFile.FormOfPayment == null)
                    currentBookingFile.FormOfPayment = new FormOfPayment();

                // Set the credit card name in latest booking file object
                currentBookingFile.FormOfPayment.CreditCardCardholder = cachedBookingFile.FormOfPayment.CreditCardCardholder;
            }
        }

        /// <summary>
        /// Save the credit card details in cached booking file for future use
        /// </summary>
        /// <param name="editedBookingFile">User edited booking file</param>
        private static void SaveCreditCardToCachedBookingFile(BookingFile editedBookingFile)
        {
            // The cached form of payment is replaced only when the edited file has one. A null
            // form of payment leaves the cache as it was.
            if (editedBookingFile.FormOfPayment != null)
            {
                // Fetching Cached booking file
                BookingFile cachedBookingFile = AchBookingHelper.Instance.GetCachedBookingData();

                // Update FOP details
                cachedBookingFile.FormOfPayment = editedBookingFile.FormOfPayment;
            }
        }

        /// <summary>
        /// Accepts null so callers can pass FirstOrDefault results directly. It only ever sets the
        /// flag to true and never clears it.
        /// </summary>
        private static void SetHasHostError(ViewModel viewModel)
        {
            if (viewModel != null)
                viewModel.HasHostError = true;
        }
    }
}
