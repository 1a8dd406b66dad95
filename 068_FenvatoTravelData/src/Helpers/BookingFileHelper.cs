using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Fenvato.TravelData.Converters;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Properties;
using System.Text.RegularExpressions;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Enumerations;
using System.Data;

namespace Fenvato.TravelData.Helpers
{
    /// <summary>
    /// A set of methods for managing all changes related to the LSW to Host model and Host to LSW model.
    /// </summary>
    internal static class BookingFileHelper
    {
        /// <summary>
        /// Sends whatever is queued on the transaction and records the error against the given tab.
        /// The transaction is cleared on both paths, so the next change starts from an empty queue.
        /// </summary>
        private static bool SendTransactionAndSetViewModel(ITransaction factory, BookingFileHelperChangeResult bookingFileChangeResult,
            CustomerInformationTabs errorTab)
        {
            var errorMessage = string.Empty;

            // An empty string is the only signal of success, so any non-empty text counts as a
            // host error.
            errorMessage = SendTransaction(factory);

            if (errorMessage != string.Empty)
            {
                //An error message was sent back from the host
                bookingFileChangeResult.SetHasHostErrors();
                bookingFileChangeResult.CustomerInformationTabInError = errorTab;
                bookingFileChangeResult.Error = errorMessage;
                // Cleared even on failure, so queued nodes are never resent with the next change.
                factory.ClearTransaction();

                return false;
            }
            else
            {
                //There was no error message so this change was accepted
                factory.ClearTransaction();

                return true;
            }
        }

        private static string SendTransaction(ITransaction factory)
        {
            BookingFileResponse response = factory.SendTransactionRequest();

            // The check is on ErrorMessages, but the text returned is the cleaned
            // ErrorInformationMessages. If that cleaned text is empty, the caller treats the
            // change as accepted.
            if (response.ErrorMessages.Any())
            {
                // System errors are for internal use only and shouldn't be shown to end user
                return response.ErrorInformationMessages.CleanError(ErrorType.Error);
            }

            return string.Empty;
        }

        internal static BookingFileHelperChangeResult IdentifyAndCommitBookingFileChanges(BookingFile beforeBookingFile, BookingFile afterBookingFile,
            ITransaction transaction, Gds hostGds)
        {
            Verify.ArgumentIsNotNull(nameof(beforeBookingFile), beforeBookingFile);
            Verify.ArgumentIsNotNull(nameof(afterBookingFile), afterBookingFile);
            Verify.ArgumentIsNotNull(nameof(transaction), transaction);

            // Two distinct snapshots are required. Stripping SSR text mutates the persons, and
            // comparing an object with itself could never yield a change.
            if (ReferenceEquals(beforeBookingFile, afterBookingFile))
            {
                throw new ArgumentException("Cannot compare the same BookingFile object (reference) to itself.");
            }

            // Shared by all categories. Each category returns early once HasHostErrors is set, and
            // so does this method.
            var changeResult = new BookingFileHelperChangeResult();

            //REMEMBER THE ORDER OF OPERATIONS!

            //These calls send to the host if changes are found for that category
            //This allows the library to handle errors for the LSW based on which tab they are on
            IdentifyAndCommitPassengerChanges(beforeBookingFile, afterBookingFile, transaction, changeResult, hostGds);
            // The order of categories matters: passengers first, so their numbers exist before the
            // cards, contacts and SSRs that refer to them. Nothing after the first failing
            // category is sent.
            if(changeResult.HasHostErrors)
                return  changeResult;

            IdentifyAndCommitLoyaltyCardsChanges(beforeBookingFile.Passengers, afterBookingFile.Passengers, transaction, changeResult,
                hostGds);
            if(changeResult.HasHostErrors)
                return  changeResult;

            IdentifyAndCommitPhoneChanges(beforeBookingFile, afterBookingFile, transaction, changeResult);
            if(changeResult.HasHostErrors)
                return changeResult;

            IdentifyAndCommitEmailChanges(beforeBookingFile, afterBookingFile, transaction, changeResult, hostGds);
            if(changeResult.HasHostErrors)
                return  changeResult;
            
            IdentifyAndCommitAddressChanges(beforeBookingFile, afterBookingFile, transaction, changeResult);
            if(changeResult.HasHostErrors)
                return changeResult;

            IdentifyAndCommitTicketingChanges(beforeBookingFile, afterBookingFile, transaction, hostGds, changeResult);
            if(changeResult.HasHostErrors)
                return changeResult;

            IdentifyAndCommitFormOfPaymentChanges(beforeBookingFile, afterBookingFile, transaction, changeResult, hostGds);
            if(changeResult.HasHostErrors)
                return  changeResult;

            // This is the last step, so its errors are already in changeResult and need no check.
            IdentifyAndCommitManualSsrChanges(beforeBookingFile.Passengers, afterBookingFile.Passengers, transaction, changeResult);

            return changeResult;
        }

        internal static void IdentifyAndCommitAddressChanges(BookingFile beforeBookingFile, BookingFile afterBookingFile, ITransaction transaction,
            BookingFileHelperChangeResult changeResult)
        {
            // Customer, delivery and billing addresses are handled separately, each with its own
            // send. A failure on one does not stop the next call here.
            IdentifyAndCommitAddressChanges(beforeBookingFile.CustomerAddress, afterBookingFile.CustomerAddress, transaction, changeResult);
            IdentifyAndCommitAddressChanges(beforeBookingFile.DeliveryAddress, afterBookingFile.DeliveryAddress, transaction, changeResult);
            IdentifyAndCommitAddressChanges(beforeBookingFile.BillingAddress, afterBookingFile.BillingAddress, transaction, changeResult);
        }

        private static void IdentifyAndCommitAddressChanges(Address beforeAddress, Address afterAddress, ITransaction transaction,
            BookingFileHelperChangeResult changeResult)
        {
            // An address whose four text fields are all empty counts as absent. Going from absent
            // to present is an add, present to absent is a delete, and present on both sides but
            // not equal is a modify. Equal addresses, or both absent, send nothing.
            if (IsAddressNullOrEmpty(beforeAddress) && !IsAddressNullOrEmpty(afterAddress))
            {
                transaction.AddNodeToTransaction(afterAddress, TransactionAction.Add);
                changeResult.SetHasAddressChanges();

                if (!SendTransactionAndSetViewModel(transaction, changeResult, CustomerInformationTabs.Address))
                {
                    changeResult.SetViewModelInError(afterAddress.ID);
                    return;
                }
            }
            else if (!IsAddressNullOrEmpty(beforeAddress) && IsAddressNullOrEmpty(afterAddress))
            {
                transaction.AddNodeToTransaction(beforeAddress, TransactionAction.Delete);
                changeResult.SetHasAddressChanges();

                if (!SendTransactionAndSetViewModel(transaction, changeResult, CustomerInformationTabs.Address))
                {
                    changeResult.SetViewModelInError(beforeAddress.ID);
                    return;
                }
            }
            else if (!IsAddressNullOrEmpty(beforeAddress) && !IsAddressNullOrEmpty(afterAddress) && !beforeAddress.Equals(afterAddress))
            {
                transaction.AddNodeToTransaction(beforeAddress, afterAddress, TransactionAction.Modify);
                changeResult.SetHasAddressChanges();

                if (!SendTransactionAndSetViewModel(transaction, changeResult, CustomerInformationTabs.Address))
                {
                    changeResult.SetViewModelInError(afterAddress.ID);
                }
            }
        }

        private static bool IsAddressNullOrEmpty(Address address)
        {
            if (address == null) { return true; }

            // Only CityAndCountry, Name, PostalCode and Street decide emptiness. Any other field
            // is ignored.
            if (string.IsNullOrEmpty(address.CityAndCountry) && string.IsNullOrEmpty(address.Name)
                && string.IsNullOrEmpty(address.PostalCode) && string.IsNullOrEmpty(address.Street))
            {
                return true;
            }

            return false;
        }

        internal static void IdentifyAndCommitEmailChanges(BookingFile beforeBookingFile, BookingFile afterBookingFile, ITransaction transaction,
            BookingFileHelperChangeResult changeResult, Gds hostGds)
        {
            // Modifies, then deletes, then adds, stopping at the first host error.
            IdentifyAndCommitModifiedEmailChanges(beforeBookingFile, afterBookingFile, transaction, changeResult, hostGds);

            if (changeResult.HasHostErrors)
                return;

            IdentifyAndCommitDeletedEmailChanges(beforeBookingFile, afterBookingFile, transaction, changeResult, hostGds);

            if (changeResult.HasHostErrors)
                return;

            IdentifyAndCommitAddedEmailChanges(beforeBookingFile, afterBookingFile, transaction, changeResult, hostGds);
        }

        private static void IdentifyAndCommitAddedEmailChanges(BookingFile beforeBookingFile, BookingFile afterBookingFile, ITransaction transaction,
            BookingFileHelperChangeResult changeResult, Gds hostGds)
        {
            // Taken from the before list, so a new FromAddress is skipped whenever the booking
            // already had one.
            var beforeEmailFromAddress = beforeBookingFile.EmailAddresses.Any(email => email.IsFromAddress);
            var afterEmailsWithoutNumbers = GetEmailAddressesByNewOrExisting(afterBookingFile.EmailAddresses, true); //Get those that are new

            // Worldspan/Garrino get new emails in ascending AddressType order. Other hosts keep the
            // list order.
            if (hostGds == Gds.Worldspan || hostGds == Gds.Garrino)
                afterEmailsWithoutNumbers =
                    afterEmailsWithoutNumbers.OrderBy(m => m.AddressType).ToList(); // Sort email becasue of restricted carrier

            foreach (BookingFileEmailAddress afterEmail in afterEmailsWithoutNumbers)
            {
                // At most one FromAddress is allowed by the host, so a second one is never sent.
                if (afterEmail.IsFromAddress && beforeEmailFromAddress)
                    continue; // Only one FromAddress email is allow as per host restrictions (do not remove this check even if it does not make sense).

                transaction.AddNodeToTransaction(afterEmail, TransactionAction.Add);
                changeResult.SetHasEmailChanges();

                if (!SendTransactionAndSetViewModel(transaction, changeResult, CustomerInformationTabs.Contacts))
                {
                    changeResult.SetViewModelInError(afterEmail.ID);
                }

                if (changeResult.HasHostErrors)
                    return;
            }
        }

        private static void IdentifyAndCommitDeletedEmailChanges(BookingFile beforeBookingFile, BookingFile afterBookingFile, ITransaction transaction,
            BookingFileHelperChangeResult changeResult, Gds hostGds)
        {
            // Marks that a delete node was queued for the current email. It is only reset after a
            // failed send.
            var deleteBeforeEmail = false;

            switch (hostGds)
            {
                case Gds.Worldspan:
                case Gds.Garrino:
                {
                    // Highest AddressType first, then highest Number, so deletions do not renumber
                    // emails still waiting. Matching is restricted to the same AddressType.
                    foreach (var beforeEmail in beforeBookingFile.EmailAddresses
                        .OrderByDescending(x => x.AddressType) // Sort email becasue of restricted carrier
                        .ThenByDescending(p => p.Number)) // Sort phone numbers in descending Number order
                    {
                        //check that there is a matching email address when the number is > 0
                        var afterEmail = afterBookingFile.EmailAddresses.Where(x => x.AddressType == beforeEmail.AddressType)
                            .ToList().GetMatchingEmailWhereNumberGreaterThanZero(beforeEmail.Number);

                        if (afterEmail == null) //if null, this was deleted
                        {
                            transaction.AddNodeToTransaction(beforeEmail, TransactionAction.Delete);
                            deleteBeforeEmail = true;
                            changeResult.SetHasEmailChanges();
                        }

                        if (deleteBeforeEmail)
                        {
                            if (!SendTransactionAndSetViewModel(transaction, changeResult, CustomerInformationTabs.Contacts))
                            {
                                changeResult.SetViewModelInError(beforeEmail.ID);
                                deleteBeforeEmail = false;
                            }
                        }

                        if (changeResult.HasHostErrors)
                            return;
                    }
                }
                    break;

                case Gds.Elsavan:
                case Gds.Apollo:
                {
                    // On Elsavan/Apollo the FromAddress has number 0, so it is matched by the
                    // IsFromAddress flag instead of by number.
                    foreach (var beforeEmail in beforeBookingFile.EmailAddresses.OrderByDescending(p => p.Number))
                    {
                        // Sort phone numbers in descending Number order

                        if (beforeEmail.IsFromAddress)
                        {
                            var afterEmail = afterBookingFile.EmailAddresses.FirstOrDefault(email => email.IsFromAddress);

                            if (afterEmail == null)
                            {
                                transaction.AddNodeToTransaction(beforeEmail, TransactionAction.Delete);
                                deleteBeforeEmail = true;
                                changeResult.SetHasEmailChanges();
                            }
                        }
                        else
                        {
                            //check that there is a matching email address when the number is > 0
                            var afterEmail = afterBookingFile.EmailAddresses.GetMatchingEmailWhereNumberGreaterThanZero(beforeEmail.Number);

                            if (afterEmail == null) //if null, this was deleted
                            {
                                transaction.AddNodeToTransaction(beforeEmail, TransactionAction.Delete);
                                deleteBeforeEmail = true;
                                changeResult.SetHasEmailChanges();
                            }
                        }

                        if (deleteBeforeEmail)
                        {
                            if (!SendTransactionAndSetViewModel(transaction, changeResult, CustomerInformationTabs.Contacts))
                            {
                                changeResult.SetViewModelInError(beforeEmail.ID);
                                deleteBeforeEmail = false;
                            }
                        }

                        if (changeResult.HasHostErrors)
                            return;
                    }
                }
                    break;
            }
        }

        private static void IdentifyAndCommitModifiedEmailChanges(BookingFile beforeBookingFile, BookingFile afterBookingFile,
            ITransaction transaction, BookingFileHelperChangeResult changeResult, Gds hostGds)
        {
            switch (hostGds)
            {
                case Gds.Worldspan:
                case Gds.Garrino:
                {
                    // Existing emails are those with Number above 0, matched to the before list by
                    // UniqueNumber.
                    var afterEmailsWithNumbers = GetEmailAddressesByNewOrExisting(afterBookingFile.EmailAddresses, false);
                    //Get those that already exist

                    foreach (var afterEmail in afterEmailsWithNumbers
                        .OrderByDescending(x => x.AddressType) // Sort email becasue of restricted carrier
                        .ThenByDescending(p => p.Number))
                    {
                        // Sort phone numbers in descending Number order
                        var beforeEmail = beforeBookingFile.EmailAddresses.FirstOrDefault(x => x.UniqueNumber == afterEmail.UniqueNumber);

                        if (beforeEmail != null)
                        {
                            //they are the same
                            if (
                                string.Compare(beforeEmail.Address, afterEmail.Address, StringComparison.OrdinalIgnoreCase) == 0 &&
                                string.Compare(beforeEmail.Comment, afterEmail.Comment, StringComparison.OrdinalIgnoreCase) == 0 &&
                                beforeEmail.PassengerFirstNameNumber == afterEmail.PassengerFirstNameNumber &&
                                beforeEmail.PassengerLastNameNumber == afterEmail.PassengerLastNameNumber &&
                                beforeEmail.AddressType == afterEmail.AddressType
                            )
                                continue;

                            transaction.AddNodeToTransaction(afterEmail, TransactionAction.Modify);
                            changeResult.SetHasEmailChanges();

                            if (!SendTransactionAndSetViewModel(transaction, changeResult, CustomerInformationTabs.Contacts))
                            {
                                changeResult.SetViewModelInError(afterEmail.ID);
                            }

                            if (changeResult.HasHostErrors)
                                return;
                        }
                        else
                        {
                            // An existing email with no before counterpart means the two snapshots
                            // do not belong together, so the whole commit stops with an exception
                            // instead of guessing.
                            throw new DataException(
                                "When attempting to determine what email address changes there on a BookingFile, found an 'existing' email address on the after BookingFile that is NOT on the before BookingFile.");
                        }
                    }
                }
                    break;

                case Gds.Elsavan:
                case Gds.Apollo:
                {
                    //the from address will have a number of 0, but it still may be modified, so here is Galielo/Apollo specific code
                    //to handle the FromAddress.
                    var beforeEmail = beforeBookingFile.EmailAddresses.FirstOrDefault(email => email.IsFromAddress);

                    // With no before FromAddress, no FromAddress modify is sent here.
                    if (beforeEmail != null)
                    {
                        var afterEmails = afterBookingFile.EmailAddresses.Where(email => email.IsFromAddress);

                        foreach (var afterEmail in afterEmails)
                        {
                            if (!afterEmail.Equals(beforeEmail))
                            {
                                transaction.AddNodeToTransaction(afterEmail, TransactionAction.Modify);
                                changeResult.SetHasEmailChanges();

                                if (!SendTransactionAndSetViewModel(transaction, changeResult, CustomerInformationTabs.Contacts))
                                {
                                    changeResult.SetViewModelInError(afterEmail.ID);
                                }

                                // Only the first differing FromAddress is sent as a modify.
                                break; //since there was a 'Modify' command, get out of the loop.
                            }
                        }
                    }

                    var afterEmailsWithNumbers = GetEmailAddressesByNewOrExisting(afterBookingFile.EmailAddresses, false);
                    //Get those that already exist

                    foreach (var afterEmail in afterEmailsWithNumbers)
                    {
                        //FromAddresses have been taken care of, just handle where the number is > 0

                        if (afterEmail.IsFromAddress)
                            continue;

                        //check that there is a matching email address when the number is > 0
                        beforeEmail = beforeBookingFile.EmailAddresses.GetMatchingEmailWhereNumberGreaterThanZero(afterEmail.Number);

                        if (beforeEmail != null)
                        {
                            //they are the same 
                            if (string.Compare(beforeEmail.Address, afterEmail.Address, StringComparison.OrdinalIgnoreCase) == 0 &&
                                string.Compare(beforeEmail.Comment, afterEmail.Comment, StringComparison.OrdinalIgnoreCase) == 0)
                                continue;

                            transaction.AddNodeToTransaction(afterEmail, TransactionAction.Modify);
                            changeResult.SetHasEmailChanges();

                            if (!SendTransactionAndSetViewModel(transaction, changeResult, CustomerInformationTabs.Contacts))
                            {
                                changeResult.SetViewModelInError(afterEmail.ID);
                            }

                            if (changeResult.HasHostErrors)
                                return;
                        }
                        else
                        {
                            // This is the same consistency rule as for Worldspan/Garrino, but
                            // matched by Number.
                            throw new DataException(
                                "When attempting to determine what email address changes there on a BookingFile, found an 'existing' email address on the after BookingFile that is NOT on the before BookingFile.");
                        }
                    }
                }
                    break;
            }
        }

        private static List<BookingFileEmailAddress> GetEmailAddressesByNewOrExisting(ICollection<BookingFileEmailAddress> emailAddresses,
            bool isNew)
        {
            if (isNew)
            {
                // Number 0 means not yet on the host, so the email is new. Above 0 means it exists
                // already. A negative number falls in neither list.
                return emailAddresses.Cast<BookingFileEmailAddress>().Where(email => email.Number == 0).ToList();
            }

            return emailAddresses.Cast<BookingFileEmailAddress>().Where(email => email.Number > 0).ToList();
        }

        internal static void IdentifyAndCommitPhoneChanges(BookingFile beforeBookingFile, BookingFile afterBookingFile,
            ITransaction transaction, BookingFileHelperChangeResult changeResult)
        {
            // Modifies, then deletes, then adds, stopping at the first host error.
            IdentifyAndCommitModifiedPhoneChanges(beforeBookingFile, afterBookingFile, transaction, changeResult);

            if (changeResult.HasHostErrors)
                return;

            IdentifyAndCommitDeletedPhoneChanges(beforeBookingFile, afterBookingFile, transaction, changeResult);

            if (changeResult.HasHostErrors)
                return;

            IdentifyAndCommitAddedPhoneChanges(beforeBookingFile, afterBookingFile, transaction, changeResult);
        }

        private static void IdentifyAndCommitAddedPhoneChanges(BookingFile beforeBookingFile, BookingFile afterBookingFile,
            ITransaction transaction,
            BookingFileHelperChangeResult changeResult)
        {
            // New phones are after phones whose Number is not in the before list.
            var phonesWithoutNumbers = GetPhoneNumbersByNewOrExisting(beforeBookingFile.PhoneNumbers, afterBookingFile.PhoneNumbers, true);

            foreach (var afterPhone in phonesWithoutNumbers)
            {
                transaction.AddNodeToTransaction(afterPhone, TransactionAction.Add);
                changeResult.SetHasPhoneChanges();

                if (!SendTransactionAndSetViewModel(transaction, changeResult, CustomerInformationTabs.Contacts))
                {
                    changeResult.SetViewModelInError(afterPhone.ID);
                }

                if (changeResult.HasHostErrors)
                    return;
            }
        }

        private static void IdentifyAndCommitDeletedPhoneChanges(BookingFile beforeBookingFile, BookingFile afterBookingFile, ITransaction transaction,
            BookingFileHelperChangeResult changeResult)
        {
            // Ordered by Number, descending, before deleting.
            var beforePhones = beforeBookingFile.PhoneNumbers.OrderByDescending(p => p.Number); // Sort phone numbers in descending Number order

            foreach (var beforePhone in beforePhones)
            {
                //can't use GetByNumber, because that uses the GDS phone number vs. the LSW phone number
                var afterPhone = afterBookingFile.PhoneNumbers.GetMatchingPhone(beforePhone.Number);

                if (afterPhone == null) //null, delete this phone
                {
                    transaction.AddNodeToTransaction(beforePhone, TransactionAction.Delete);
                    changeResult.SetHasPhoneChanges();

                    if (!SendTransactionAndSetViewModel(transaction, changeResult, CustomerInformationTabs.Contacts))
                    {
                        changeResult.SetViewModelInError(beforePhone.ID);
                    }

                    if (changeResult.HasHostErrors)
                        return;
                }
            }
        }

        private static void IdentifyAndCommitModifiedPhoneChanges(BookingFile beforeBookingFile, BookingFile afterBookingFile,
            ITransaction transaction,
            BookingFileHelperChangeResult changeResult)
        {
            var phonesWithNumbers = GetPhoneNumbersByNewOrExisting(beforeBookingFile.PhoneNumbers, afterBookingFile.PhoneNumbers, false);

            foreach (var afterPhone in phonesWithNumbers)
            {
                //check that there is a matching phone number when the number is > 0
                var beforePhone = beforeBookingFile.PhoneNumbers.GetMatchingPhone(afterPhone.Number);

                if (beforePhone != null)
                {
                    ////the only thing allowable here is changing the remark

                    if (beforePhone.Equals(afterPhone))
                        continue;

                    transaction.AddNodeToTransaction(afterPhone, TransactionAction.Modify);
                    changeResult.SetHasPhoneChanges();

                    if (!SendTransactionAndSetViewModel(transaction, changeResult, CustomerInformationTabs.Contacts))
                    {
                        changeResult.SetViewModelInError(afterPhone.ID);
                    }

                    if (changeResult.HasHostErrors)
                        return;
                }
                else
                {
                    // An existing phone missing from the before list stops the commit with an
                    // exception.
                    throw new DataException(
                        "When attempting to determine what phone number changes there on a BookingFile, found an 'existing' phone number on the after BookingFile that is NOT on the before BookingFile.");
                }
            }
        }

        private static List<BookingFilePhone> GetPhoneNumbersByNewOrExisting(ICollection<BookingFilePhone> beforePhoneNumbers,
            ICollection<BookingFilePhone> afterPhoneNumbers, bool findNew)
        {
            if (findNew)
            {
                // If looking for new phone numbers, get the phone numbers that only exist in the after files phone numbers.  These
                // will be the ones that are newly added.  In the Host structure these numbers look like new shifts as they
                // are added at 0-x where x is the next in the sequence.
                var newPhoneNumbers = new List<BookingFilePhone>();

                // This is a nested scan, so the cost grows with before count times after count. A
                // phone whose Number appears on both sides is existing; otherwise it is new.
                foreach (var afterPhone in afterPhoneNumbers)
                {
                    var found = false;

                    foreach (var beforePhone in beforePhoneNumbers)
                    {
                        if (afterPhone.Number == beforePhone.Number)
                        {
                            found = true;

                            break;
                        }
                    }

                    if (!found)
                    {
                        newPhoneNumbers.Add(afterPhone);
                    }
                }

                return newPhoneNumbers;
            }
            else
            {
                // If looking for existing phone numbers, only count those in the after files phone numbers that also exist in the
                // before files phone numbers.  This will be the modifications that need the model to track the deltas for.  In
                // the Host structure these can be identified because they have a valid number in the shift column other than 0.
                var existingPhoneNumbers = new List<BookingFilePhone>();

                foreach (var afterPhone in afterPhoneNumbers)
                {
                    var found = false;

                    foreach (var beforePhone in beforePhoneNumbers)
                    {
                        if (afterPhone.Number == beforePhone.Number)
                        {
                            found = true;

                            break;
                        }
                    }

                    if (found)
                    {
                        existingPhoneNumbers.Add(afterPhone);
                    }
                }

                return existingPhoneNumbers;
            }
        }

        internal static void IdentifyAndCommitFormOfPaymentChanges(BookingFile beforeBookingFile, BookingFile afterBookingFile,
            ITransaction transaction,
            BookingFileHelperChangeResult changeResult, Gds hostGds)
        {
            if (afterBookingFile.FormOfPayment != null)
            {
                // && binds tighter than ||, so the conditions are: debit card, an eNettVan remark,
                // NonRef with an agency billing identifier, or BSP with one. In those cases
                // nothing is sent and only the change flag is set.
                if ((afterBookingFile.FormOfPayment.TypeOfPayment == TypeOfPayment.DebitCard) ||
                    (afterBookingFile.FormOfPayment.FreeTextRemark == TypeOfPayment.eNettVan.ToDescription()) ||
                    afterBookingFile.FormOfPayment.TypeOfPayment == TypeOfPayment.NonRef &&
                    !string.IsNullOrEmpty(afterBookingFile.FormOfPayment.AgencyBillingIdentifier) ||
                    afterBookingFile.FormOfPayment.TypeOfPayment == TypeOfPayment.BSP &&
                    !string.IsNullOrEmpty(afterBookingFile.FormOfPayment.AgencyBillingIdentifier))
                {
                    //For these cases we don't actually perform a host save for form of payment on 1G commit
                    //instead we just save all the info to the LSW middle tier and hold onto the FoP for the creation and ATC of TST
                    //at the end of 1G transaction commit.
                    changeResult.SetHasFormOfPaymentChanges();

                    return;
                }
            }

            // A before payment of type None is treated like no payment, so it is never deleted.
            if (beforeBookingFile.FormOfPayment != null && beforeBookingFile.FormOfPayment.TypeOfPayment != TypeOfPayment.Unknown &&
                afterBookingFile.FormOfPayment == null)
            {
                transaction.AddNodeToTransaction(beforeBookingFile.FormOfPayment, TransactionAction.Delete);
                changeResult.SetHasFormOfPaymentChanges();

                if (!SendTransactionAndSetViewModel(transaction, changeResult, CustomerInformationTabs.Payment))
                {
                    changeResult.SetViewModelInError(beforeBookingFile.FormOfPayment.ID);
                }
            }
            else
            {
                // This is an add when the before payment is missing or None. It returns after the
                // send, so no modify follows.
                if (beforeBookingFile.FormOfPayment == null || beforeBookingFile.FormOfPayment.TypeOfPayment == TypeOfPayment.Unknown)
                {
                    if (afterBookingFile.FormOfPayment != null)
                    {
                        //all host CC must be at Mf/N (a new shift)
                        transaction.AddNodeToTransaction(afterBookingFile.FormOfPayment, TransactionAction.Add);
                        changeResult.SetHasFormOfPaymentChanges();

                        if (!SendTransactionAndSetViewModel(transaction, changeResult, CustomerInformationTabs.Payment))
                        {
                            changeResult.SetViewModelInError(afterBookingFile.FormOfPayment.ID);

                            return;
                        }

                        return;
                    }
                }

                // Only reached when both payments exist, the before type is not None, and they
                // differ.
                if (beforeBookingFile.FormOfPayment != null && afterBookingFile.FormOfPayment != null &&
                    !beforeBookingFile.FormOfPayment.Equals(afterBookingFile.FormOfPayment))
                {
                    //the only allowable change here is the remark, so just modify it
                    //if the other fields are changed it breaks the 'typed' control types and could break the host as well

                    if (hostGds == Gds.Worldspan || hostGds == Gds.Garrino)
                    {
                        //this is ugly, but MR/N must be delete

                        transaction.AddNodeToTransaction(beforeBookingFile.FormOfPayment, TransactionAction.Delete);
                        transaction.AddNodeToTransaction(afterBookingFile.FormOfPayment, TransactionAction.Add);
                    }
                    else
                    {
                        transaction.AddNodeToTransaction(afterBookingFile.FormOfPayment, TransactionAction.Modify);
                    }

                    changeResult.SetHasFormOfPaymentChanges();

                    if (!SendTransactionAndSetViewModel(transaction, changeResult, CustomerInformationTabs.Payment))
                    {
                        changeResult.SetViewModelInError(afterBookingFile.FormOfPayment.ID);
                    }
                }
            }
        }

        internal static void IdentifyAndCommitTicketingChanges(BookingFile beforeBookingFile, BookingFile afterBookingFile,
            ITransaction transaction, Gds hostGds, BookingFileHelperChangeResult changeResult)
        {
            // The ticketing message is built from the after issue. With no before issue it is an
            // add; with an unequal one it is a modify; with an equal one nothing is sent.
            if (afterBookingFile.TicketIssue != null)
            {
                //if afterBookingFile ticket issue is not null, send the changes up

                var afterTicketingMessage = ConvertTicketIssueToTicketingMessage(afterBookingFile.TicketIssue, hostGds);

                if (beforeBookingFile.TicketIssue == null)
                {
                    //  and the before ticket issue is null treat it like an add

                    transaction.AddNodeToTransaction(afterTicketingMessage, TransactionAction.Add);
                    changeResult.SetHasTicketingChanges();

                    if (!SendTransactionAndSetViewModel(transaction, changeResult, CustomerInformationTabs.Ticketing))
                    {
                        changeResult.SetViewModelInError(afterBookingFile.TicketIssue.ID);

                        return;
                    }
                }
                else
                {
                    if (!beforeBookingFile.TicketIssue.Equals(afterBookingFile.TicketIssue))
                    {
                        transaction.AddNodeToTransaction(afterTicketingMessage, TransactionAction.Modify);
                        changeResult.SetHasTicketingChanges();

                        if (!SendTransactionAndSetViewModel(transaction, changeResult, CustomerInformationTabs.Ticketing))
                        {
                            changeResult.SetViewModelInError(afterBookingFile.TicketIssue.ID);

                            return;
                        }
                    }
                }
            }
            else if (afterBookingFile.TicketIssue == null &&
                     beforeBookingFile.TicketIssue != null && beforeBookingFile.TicketIssue.IssuanceType != TicketIssuance.Unknown)
            {
                //if afterBookingFile ticket issue is null and beforeBookingFile ticket issue was not null, delete.

                var afterTicketingMessage = ConvertTicketIssueToTicketingMessage(afterBookingFile.TicketIssue, hostGds);

                //for amadeus, where the user only has an option of 'None', don't create a remark

                afterTicketingMessage.TicketingMessageType = TicketingType.None;

                transaction.AddNodeToTransaction(afterTicketingMessage, TransactionAction.Delete);
                changeResult.SetHasTicketingChanges();

                if (!SendTransactionAndSetViewModel(transaction, changeResult, CustomerInformationTabs.Ticketing))
                {
                    changeResult.SetViewModelInError(beforeBookingFile.TicketIssue.ID);
                }
            }
        }

        /// <summary>
        /// true maps to Apollo and false to Elsavan. No other host can be chosen through this
        /// overload.
        /// </summary>
        internal static TicketingMessage ConvertTicketIssueToTicketingMessage(BookingFileTicketIssue bookingFileTicketIssue, bool isApollo)
        {
            return ConvertTicketIssueToTicketingMessage(bookingFileTicketIssue, isApollo ? Gds.Apollo : Gds.Elsavan);
        }

        internal static TicketingMessage ConvertTicketIssueToTicketingMessage(BookingFileTicketIssue bookingFileTicketIssue, Gds currentGds)
        {
            var ticketingMessage = new TicketingMessage(currentGds);

            // A null issue gives a message carrying only the host.
            if (bookingFileTicketIssue != null)
            {
                ticketingMessage.Account = bookingFileTicketIssue.InternalAccountNumber;
                ticketingMessage.Airline = bookingFileTicketIssue.TicketByCarrier != null ? bookingFileTicketIssue.TicketByCarrier.Code : null;
                ticketingMessage.Airport = bookingFileTicketIssue.TicketAtAirport != null ? bookingFileTicketIssue.TicketAtAirport.Code : null;
                ticketingMessage.BranchOfficeCode = bookingFileTicketIssue.BranchPcc;
                ticketingMessage.TicketDate = bookingFileTicketIssue.ActionDateTime.Date;
                // A date-only action leaves the ticket time null. Otherwise the full date and time
                // are passed.
                ticketingMessage.TicketTime = bookingFileTicketIssue.ActionDateTimeIsDateOnly ? new DateTime?() : bookingFileTicketIssue.ActionDateTime;
                ticketingMessage.Remarks = bookingFileTicketIssue.Text;
                ticketingMessage.TicketingMessageType =
                    TicketingTypeConverter.ToTicketingType(bookingFileTicketIssue.IssuanceType, bookingFileTicketIssue.Text, currentGds);
                ticketingMessage.MinimumMinutes = bookingFileTicketIssue.MinimumMinutes;
                ticketingMessage.Category = bookingFileTicketIssue.InternalCategoryNumber;
            }

            return ticketingMessage;
        }

        internal static void IdentifyAndCommitPassengerChanges(BookingFile beforeBookingFile, BookingFile afterBookingFile, ITransaction transaction,
            BookingFileHelperChangeResult changeResult, Gds hostGds)
        {
            // When one side has no passengers, the whole other side is added or deleted and no
            // element-wise comparison is made.
            if (beforeBookingFile.Passengers != null && beforeBookingFile.Passengers.Count > 0)
            {
                if (afterBookingFile.Passengers == null || afterBookingFile.Passengers.Count == 0)
                {
                    //passengers now deleted on this tab...
                    AddOrDeletePassengers(beforeBookingFile.Passengers, TransactionAction.Delete, transaction, changeResult);
                    return;
                }
            }
            if (beforeBookingFile.Passengers == null || beforeBookingFile.Passengers.Count == 0)
            {
                if (afterBookingFile.Passengers != null && afterBookingFile.Passengers.Count > 0)
                {
                    //passengers added on this tab...
                    AddOrDeletePassengers(afterBookingFile.Passengers, TransactionAction.Add, transaction, changeResult);
                    return;
                }
            }
            //if we are here, compare the lists
            if (beforeBookingFile.Passengers != null && afterBookingFile.Passengers != null)
            {
                // Only reached when both lists have passengers, or when both are empty.
                IdentifyAndCommitPassengerChanges(beforeBookingFile.Passengers, afterBookingFile.Passengers, transaction, changeResult, hostGds);
            }
        }

        private static void AddOrDeletePassengers(ICollection<Person> passengers, TransactionAction action, ITransaction transaction,
            BookingFileHelperChangeResult changeResult)
        {
            //this comes from the business logic package where only the passenger number changes are needed to add passengers
            var lastPassengerNumber = GetLastPassengerNumber(passengers);

            if (action == TransactionAction.Add) //add
            {
                // New passengers are numbered after the current highest LastNameNumber in the same
                // list. For example, if the highest is 2, three adds get 3, 4 and 5.
                foreach (var passenger in passengers)
                {
                    lastPassengerNumber++;
                    AddOrDeletePassenger(passenger, lastPassengerNumber, action, transaction, changeResult);
                    if (changeResult.HasHostErrors)
                        return;
                }
            }
            else if (action == TransactionAction.Delete) //remove
            {
                // Deleted from the highest LastNameNumber down.
                foreach (var passenger in passengers.OrderByDescending(f => f.LastNameNumber))
                {
                    AddOrDeletePassenger(passenger, passenger.LastNameNumber, action, transaction, changeResult);
                    if (changeResult.HasHostErrors)
                        return;
                }
            }
        }

        private static void AddOrDeletePassenger(Person passenger, int lastNameNumber, TransactionAction action, ITransaction transaction,
            BookingFileHelperChangeResult changeResult)
        {
            var addDeleteOK = false;

            if (action == TransactionAction.Add) //add
            {
                //have changes that can be processed
                addDeleteOK = passenger.PassengerNumber == 0;
            }
            else if (action == TransactionAction.Delete) //remove
            {
                //have changes that can be processed
                addDeleteOK = passenger.PassengerNumber > 0;
            }
            if (addDeleteOK)
            {
                if (action == TransactionAction.Add) //add
                {
                    // For an add, the host receives the computed last-name number rather than an
                    // action.
                    transaction.AddNodeToTransaction(passenger, lastNameNumber);
                    changeResult.SetHasPassengerChanges();
                }
                else //remove
                {
                    transaction.AddNodeToTransaction(passenger, action);
                    changeResult.SetHasPassengerChanges();
                }

                if (!SendTransactionAndSetViewModel(transaction, changeResult, CustomerInformationTabs.Name))
                {
                    changeResult.SetViewModelInError(passenger.ID);
                }
            }
        }

        private static void AddOrDeleteLoyaltyCards(ICollection<FrequentFlyer> frequentFlyerCards, Person passenger, TransactionAction action,
            ITransaction transaction, BookingFileHelperChangeResult changeResult)
        {
            if (frequentFlyerCards != null && frequentFlyerCards.Count > 0)
            {
                //Sort to get the highest relelated ssr number up to the top
                //we want to delete first and add second so the relatedssr numbers don't get renumberedm the add action re-sorts the loyalty
                //cards using an OrderByDescending, so we don't need to worry there
                var loyaltyCards = action == TransactionAction.Add ? frequentFlyerCards : frequentFlyerCards.OrderByDescending(x => x.RelatedSsrNumber).ToList();

                foreach (var frequentFlyerCard in loyaltyCards)
                {
                    AddOrDeleteLoyaltyCard(frequentFlyerCard, passenger, action, transaction, changeResult);
                    if (changeResult.HasHostErrors)

                        return;
                }
            }
        }

        private static void AddOrDeleteLoyaltyCard(FrequentFlyer frequentFlyerCard, Person passenger, TransactionAction action,
            ITransaction transaction, BookingFileHelperChangeResult changeResult)
        {
            if (frequentFlyerCard != null)
            {
                // Each card is sent as a separate one-card transaction, so a host error can be
                // tied to that card's ID.
                transaction.AddNodeToTransaction(passenger, new Collection<FrequentFlyer>{frequentFlyerCard}, action);
                changeResult.SetHasLoyaltyChanges();

                if (!SendTransactionAndSetViewModel(transaction, changeResult, CustomerInformationTabs.Loyalty))
                {
                    changeResult.SetViewModelInError(frequentFlyerCard.ID);
                }
            }
        }

        /// <summary>
        /// Only queues the nodes; it never sends. An add is turned into a programmatic SSR built
        /// from code, text and passenger.
        /// </summary>
        private static void AddOrDeleteManualSpecialServiceRequest(Person passenger, TransactionAction action, ITransaction transaction,
            BookingFileHelperChangeResult changeResult)
        {
            var manualSsrs = passenger.ManualSpecialServiceRequests;

            if (manualSsrs != null)
                foreach (var manualSsr in manualSsrs)
                {
                    if(action == TransactionAction.Add)
                    {
                        transaction.AddNodeToTransaction(new BookingFileProgrammaticSsr(manualSsr.Code, manualSsr.Text, passenger), action);
                        changeResult.SetHasSSRChanges();
                    }
                    else
                    {
                        transaction.AddNodeToTransaction(manualSsr, action);
                        changeResult.SetHasSSRChanges();
                    }
                }
        }

        /// <summary>
        /// Hand the given lists of passengers for comparison and to be committed on modified passengers.  Beware this needs to 
        /// be called after BookingFile's Passengers property has been set with the name, phone, email, and identifier.
        /// </summary>
        /// <param name="beforePassengers">List of before Person objects.</param>
        /// <param name="afterPassengers">List of after Person objects.</param>
        /// <param name="transaction">The Transaction object our process uses to build up change requests and send them to the host.</param>
        /// <param name="changeResult">
        ///     The BookingFileHelperChangeResult object the caller can use to send back LSW what has happened
        ///     with its change requests.
        /// </param>
        internal static void IdentifyAndCommitPassengerChanges(ICollection<Person> beforePassengers, ICollection<Person> afterPassengers,
            ITransaction transaction, BookingFileHelperChangeResult changeResult, Gds hostGds,
            bool onlyForRestrictedCarrierNameChange = false)
        {
            //1) handle deleted People

            DeletePassengers(beforePassengers, afterPassengers, transaction, changeResult);

            //2) handle new and modified People

            var passengerNumber = GetLastPassengerNumber(afterPassengers);

            foreach (var afterPassenger in afterPassengers)
            {
                //new people come from the over lay with a name number of 0 and a passenger number of 0, at this point in adding the
                //people we have a new last name number generated by the line above, so we alter the model object for our next use case
                //(comparing and sending to the host) so that it matches the host and our passenger comparison/host send logic will work

                var beforePassenger = beforePassengers.GetPassengerByNumber(afterPassenger.PassengerNumber);

                if (beforePassenger != null)
                {
                    // Both sides are stripped before the Equals check, so differences in the
                    // trailing identifier alone do not count as a change.
                    StripTrailingIdentifiersFromSsr(beforePassenger);
                }

                StripTrailingIdentifiersFromSsr(afterPassenger);

                // Numbering for new passengers continues from the highest LastNameNumber already
                // in the after list.
                if (beforePassenger == null)
                {
                    passengerNumber++;
                    AddOrDeletePassenger(afterPassenger, passengerNumber, TransactionAction.Add, transaction, changeResult);
                }
                else
                {
                    //strip unnecessary members from comparison (Passenger ID, EmailAddress, PhoneNumber, FrequentFlyer, and identities)
                    //if this person has changed check his 'reduced' version
                    if (!afterPassenger.Equals(beforePassenger) && !beforePassenger.EqualsNameAndPassengerTypeInformation(afterPassenger))
                    {
                        var modifyOnlyNameRemark = false;
                        var beforePassengerFirstName = GetCompleteFirstName(beforePassenger);
                        var afterPassengerFirstName = GetCompleteFirstName(afterPassenger);
                        // This compares the combined first/middle/prefix name with a
                        // case-sensitive ==, unlike the restricted-carrier path.
                        if (beforePassengerFirstName == afterPassengerFirstName && beforePassenger.LastName == afterPassenger.LastName &&
                            beforePassenger.NameRemark != afterPassenger.NameRemark)
                        {
                            //If person has not changed but NameRemark changed then modify only the NameRemark without using NM
                            modifyOnlyNameRemark = true;
                        }

                        // Clearing the remark on a remark-only change is sent as Add, not Modify.
                        var transactionAction = (string.IsNullOrWhiteSpace(afterPassenger.NameRemark) && modifyOnlyNameRemark)
                                                    ? TransactionAction.Add
                                                    : TransactionAction.Modify;

                        // Worldspan/Garrino need the before passenger as well as the after one;
                        // other hosts take only the after passenger and the restricted-carrier
                        // flag.
                        if (hostGds.IsGarrinoOrWorldSpanConnection())
                        {
                            transaction.AddNodeToTransaction(beforePassenger, afterPassenger, transactionAction, modifyOnlyNameRemark);
                        }
                        else
                        {
                            transaction.AddNodeToTransaction(afterPassenger, transactionAction, modifyOnlyNameRemark, onlyForRestrictedCarrierNameChange);
                        }

                        changeResult.SetHasPassengerChanges();

                        if (!SendTransactionAndSetViewModel(transaction, changeResult, CustomerInformationTabs.Name))
                        {
                            changeResult.SetViewModelInError(afterPassenger.ID);
                        }
                    }
                }

                // Checked after every passenger, including added ones, so the first host error
                // stops all later passengers.
                if (changeResult.HasHostErrors)
                    return;
            }
        }

        /// <summary>
        /// Hand the given lists of passengers for comparison and to be committed on modified passengers NameRemark.
        /// </summary>
        /// <param name="beforePassengers">List of before Person objects.</param>
        /// <param name="afterPassengers">List of after Person objects.</param>
        /// <param name="transaction">The Transaction object our process uses to build up change requests and send them to the host.</param>
        /// <param name="hostGds">Gds.</param>
        /// <returns>
        ///    The BookingFileHelperChangeResult object the caller can use to send back LSW what has happened
        ///    with its change requests.
        /// </returns>
        internal static BookingFileHelperChangeResult SendNameChangesForRestrictedCarrier(ICollection<Person> beforePassengers,
            ICollection<Person> afterPassengers, ITransaction transaction, Gds hostGds)
        {
            var resultChange = new BookingFileHelperChangeResult();
            // Despite its name, this becomes true as soon as any after passenger matches a before
            // passenger by number, whether or not a node was queued. It decides between sending
            // the transaction and reporting the action-code error.
            var hostErrorOcurred = false;

            if (hostGds.Equals(Gds.Elsavan) || hostGds.Equals(Gds.Apollo))
            {
                if (beforePassengers != null && afterPassengers != null)
                {
                    // Passengers are only compared one to one when no passenger was added or
                    // removed.
                    if (beforePassengers.Count.Equals(afterPassengers.Count))
                    {
                        foreach (var afterPassenger in afterPassengers.Where(passenger => passenger != null))
                        {
                            // SingleOrDefault throws if two before passengers share a passenger
                            // number.
                            var beforePassenger = beforePassengers.SingleOrDefault(bp => bp.PassengerNumber.Equals(afterPassenger.PassengerNumber));

                            if (beforePassenger != null)
                            {
                                // A match alone is enough to make the transaction get sent below,
                                // even if the passenger turns out to be unchanged.
                                hostErrorOcurred = true;

                                StripTrailingIdentifiersFromSsr(afterPassenger);
                                StripTrailingIdentifiersFromSsr(beforePassenger);

                                //strip unnecessary members from comparison (Passenger ID, EmailAddress, PhoneNumber, FrequentFlyer and identities)

                                if (!afterPassenger.Equals(beforePassenger) && !afterPassenger.EqualsNameAndPassengerTypeInformation(beforePassenger))
                                {
                                    var beforeNameRemark = !string.IsNullOrEmpty(beforePassenger.NameRemark) ? beforePassenger.NameRemark : string.Empty;
                                    var afterNameRemark = !string.IsNullOrEmpty(afterPassenger.NameRemark) ? afterPassenger.NameRemark : string.Empty;

                                    var modifyOnlyNameRemark = GetCompleteFirstName(beforePassenger)
                                                                   .Equals(GetCompleteFirstName(afterPassenger),
                                                                           StringComparison.InvariantCultureIgnoreCase)
                                                               && beforePassenger.LastName.Equals(afterPassenger.LastName,
                                                                                                  StringComparison
                                                                                                      .InvariantCultureIgnoreCase)
                                                               && !beforeNameRemark.Equals(afterNameRemark, StringComparison.InvariantCultureIgnoreCase);

                                    var transactionAction = (string.IsNullOrWhiteSpace(afterPassenger.NameRemark) && modifyOnlyNameRemark)
                                                                ? TransactionAction.Add
                                                                : TransactionAction.Modify;

                                    // The last argument is always true, so every node queued here
                                    // is marked as a restricted-carrier name change.
                                    transaction.AddNodeToTransaction(afterPassenger, transactionAction, modifyOnlyNameRemark, true);
                                }
                            }
                        }
                    }
                }
            }

            if (hostErrorOcurred)
            {
                resultChange.SetHasPassengerChanges();

                // The boolean result is not needed here, because any host error is already
                // recorded on resultChange.
                SendTransactionAndSetViewModel(transaction, resultChange, CustomerInformationTabs.Name);
            }
            else
            {
                // Reached when the GDS is not Elsavan/Apollo, either list is null, the counts
                // differ, or no passenger number matched. The Apollo text is used only for Apollo;
                // every other host gets the Elsavan text.
                resultChange.Error = hostGds.Equals(Gds.Apollo)
                                         ? NonLocalizableResources.ERROR_CHECKACTIONCODE_APOLLO
                                         : NonLocalizableResources.ERROR_CHECKACTIONCODE_ELSAVAN;

                resultChange.SetHasHostErrors();
            }

            return resultChange;
        }

        private static string GetCompleteFirstName(Person person)
        {
            // Joins first name, middle name and prefix, then removes all spaces. For example,
            // "Anna ", "Marie", "MRS" gives "AnnaMarieMRS". A null FirstName throws.
            var personFirstName = person.FirstName.Trim();

            if (!string.IsNullOrEmpty(person.MiddleName))
                personFirstName += person.MiddleName.Trim();

            if (!string.IsNullOrEmpty(person.Prefix))
                personFirstName += person.Prefix;

            return personFirstName.Replace(" ", string.Empty);
        }

        internal static void IdentifyAndCommitLoyaltyCardsChanges(ICollection<Person> beforePassengers, ICollection<Person> afterPassengers,
            ITransaction transaction, BookingFileHelperChangeResult changeResult, Gds hostGds)
        {
            if (beforePassengers != null && afterPassengers != null)
            {
                foreach (var afterPassenger in afterPassengers)
                {
                    // A before passenger that is missing (new passenger or number 0) makes all of
                    // that passenger's cards count as added.
                    var beforePassenger = beforePassengers.GetPassengerByNumber(afterPassenger.PassengerNumber);
                    IdentifyAndCommitLoyaltyChanges(beforePassenger, afterPassenger, transaction, changeResult, hostGds);
                }
            }
        }

        internal static void IdentifyAndCommitManualSsrChanges(ICollection<Person> beforePassengers, ICollection<Person> afterPassengers,
            ITransaction transaction, BookingFileHelperChangeResult changeResult)
        {
            if (beforePassengers != null && afterPassengers != null)
            {
                //need to perform deletes before adds to ensure the correct updating of relatedssr numbers on the same passenger
                foreach (var afterPassenger in afterPassengers.OrderByDescending(p => p.PassengerNumber))
                {
                    var beforePassenger = beforePassengers.GetPassengerByNumber(afterPassenger.PassengerNumber);

                    if (beforePassenger != null)
                    {
                        StripTrailingIdentifiersFromSsr(beforePassenger);
                    }

                    StripTrailingIdentifiersFromSsr(afterPassenger);

                    IdentifyAndCommitDeletedManualSsrChanges(beforePassenger, afterPassenger, transaction, changeResult);

                    if (changeResult.HasHostErrors)
                        break;
                }

                // Passengers are stripped again here. This is idempotent because the tail has
                // already been removed.
                foreach (var afterPassenger in afterPassengers)
                {
                    var beforePassenger = beforePassengers.GetPassengerByNumber(afterPassenger.PassengerNumber);

                    if (beforePassenger != null)
                    {
                        StripTrailingIdentifiersFromSsr(beforePassenger);
                    }

                    StripTrailingIdentifiersFromSsr(afterPassenger);

                    IdentifyAndCommitAddedManualSsrChanges(beforePassenger, afterPassenger, transaction, changeResult);

                    if (changeResult.HasHostErrors)
                        return;
                }
            }
        }

        private static Person GetPassengerByNumber(this ICollection<Person> passengers, int passengerNumber)
        {
            // Passenger number 0 marks a passenger not yet on the host, so it never matches and is
            // treated as new. SingleOrDefault throws if the number appears more than once.
            return passengerNumber > 0
                       ? passengers.Cast<Person>().Where(passenger => passenger.PassengerNumber == passengerNumber).SingleOrDefault()
                       : null;
        }

        private static void IdentifyAndCommitLoyaltyChanges(Person beforePerson, Person afterPerson, ITransaction transaction,
            BookingFileHelperChangeResult changeResult, Gds hostGds)
        {
            var beforePersonsFrequentFlyperCards = beforePerson != null ? beforePerson.FrequentFlyerCards : null;
            var afterPersonsFrequentFlyperCards = afterPerson != null ? afterPerson.FrequentFlyerCards : null;

            // When one side has no cards, the other side's cards are all deleted or all added.
            // Otherwise the two lists are compared below.
            if (beforePersonsFrequentFlyperCards != null && beforePersonsFrequentFlyperCards.Count > 0)
            {
                if (afterPersonsFrequentFlyperCards == null || afterPersonsFrequentFlyperCards.Count == 0)
                {
                    //when out after list is null/empty, delete them all
                    //on the before list
                    AddOrDeleteLoyaltyCards(beforePersonsFrequentFlyperCards, beforePerson, TransactionAction.Delete, transaction, changeResult);
                    return;
                }
            }
            if (beforePersonsFrequentFlyperCards == null || beforePersonsFrequentFlyperCards.Count == 0)
            {
                if (afterPersonsFrequentFlyperCards != null && afterPersonsFrequentFlyperCards.Count > 0)
                {
                    //when out before list is null/empty, add them all
                    //on the after list
                    AddOrDeleteLoyaltyCards(afterPersonsFrequentFlyperCards, afterPerson, TransactionAction.Add, transaction, changeResult);
                    return;
                }
            }

            //if we are here, compare the lists
            CompareAndCommitLoyaltyChanges(beforePerson, afterPerson, transaction, changeResult, hostGds);
        }

        private static void CompareAndCommitLoyaltyChanges(Person beforePerson, Person afterPerson, ITransaction transaction,
            BookingFileHelperChangeResult changeResult, Gds hostGds)
        {
            var beforeFrequentFlyerCards = beforePerson == null ? null : beforePerson.FrequentFlyerCards;
            var afterFrequentFlyerCards = afterPerson == null ? null : afterPerson.FrequentFlyerCards;

            //1) remove those that do not exist on the 'after' Passenger. Leaving those that passenger has AND new ones generated by the business logic
            DeleteLoyaltyCards(beforePerson, afterPerson, transaction, changeResult);
            if (changeResult.HasHostErrors)
                return;

            //find those only on the afters list without its equal on the before list
            ICollection<FrequentFlyer> afterLoyalityCardsNotOnBefore = new Collection<FrequentFlyer>();
            if (afterFrequentFlyerCards != null)
            {
                foreach (var afterFrequentFlyerCard in afterFrequentFlyerCards)
                {
                    // A card counts as new when no before card matches it by vendor and number.
                    var beforeFrequentFlyerCard = beforeFrequentFlyerCards == null
                                                      ? null
                                                      : beforeFrequentFlyerCards.GetByVendorAndNumber(afterFrequentFlyerCard, true);

                    if (beforeFrequentFlyerCard == null)
                        afterLoyalityCardsNotOnBefore.Add(afterFrequentFlyerCard);
                }
            }

            if (afterLoyalityCardsNotOnBefore.Any())
            {
                //2) use these lists and add any customer items that there is no match for
                AddOrDeleteLoyaltyCards(afterLoyalityCardsNotOnBefore, afterPerson, TransactionAction.Add, transaction, changeResult);
                if (changeResult.HasHostErrors)
                    return;
            }
        }

        private static void DeleteLoyaltyCards(Person beforePerson, Person afterPerson, ITransaction transaction,
            BookingFileHelperChangeResult changeResult)
        {
            var beforeFrequentFlyerCards = beforePerson == null ? null : beforePerson.FrequentFlyerCards;
            var afterFrequentFlyerCards = afterPerson == null ? null : afterPerson.FrequentFlyerCards;

            //find the items only on the 'before' list
            ICollection<FrequentFlyer> beforeLoyaltyCardsNotOnAfter = new Collection<FrequentFlyer>();
            if (beforeFrequentFlyerCards != null)
            {
                foreach (var beforeFrequentFlyerCard in beforeFrequentFlyerCards)
                {
                    // A card counts as removed when no after card matches it by vendor and number.
                    var afterFrequentFlyerCard = afterFrequentFlyerCards == null
                                                     ? null
                                                     : afterFrequentFlyerCards.GetByVendorAndNumber(beforeFrequentFlyerCard, true);

                    if (afterFrequentFlyerCard == null)
                        beforeLoyaltyCardsNotOnAfter.Add(beforeFrequentFlyerCard);
                }
            }

            if (beforeLoyaltyCardsNotOnAfter.Any())
            {
                //delete any customer items that there is no match for
                AddOrDeleteLoyaltyCards(beforeLoyaltyCardsNotOnAfter, beforePerson, TransactionAction.Delete, transaction, changeResult);
                if (changeResult.HasHostErrors)
                    return;
            }
        }

        private static void DeletePassengers(ICollection<Person> beforePassengers, ICollection<Person> afterPassengers, ITransaction transaction,
            BookingFileHelperChangeResult changeResult)
        {
            // Highest numbers go first, so deleting one passenger cannot shift the number of a
            // passenger still waiting to be deleted. Passengers numbered 0 were never on the host
            // and are skipped.
            foreach (var beforePassenger in beforePassengers.OrderByDescending(p => p.PassengerNumber))
            {
                if (beforePassenger.PassengerNumber > 0)
                {
                    var afterPassenger = afterPassengers.GetPassengerByNumber(beforePassenger.PassengerNumber);

                    if (afterPassenger == null)
                    {
                        AddOrDeletePassenger(beforePassenger, beforePassenger.LastNameNumber, TransactionAction.Delete, transaction, changeResult);
                    }
                }

                if (changeResult.HasHostErrors)
                    return;
            }
        }

        private static int GetLastPassengerNumber(ICollection<Person> passengers)
        {
            //used by add and identify changes here don't pull the passenger number
            //they engage In their own loops

            var lastPassengerNumber = 0;

            // Returns the highest LastNameNumber, not PassengerNumber, or 0 for an empty list. For
            // example, LastNameNumbers 1, 3, 2 give 3, so the next two added passengers are
            // numbered 4 and 5.
            var lastPassenger = passengers.OrderBy(passenger => passenger.LastNameNumber).LastOrDefault();

            if (lastPassenger != null)
            {
                lastPassengerNumber = lastPassenger.LastNameNumber;
            }

            return lastPassengerNumber;
        }

        internal static void IdentifyAndCommitManualSsrChanges(Person beforePerson, Person afterPerson, ITransaction transaction,
            BookingFileHelperChangeResult changeResult)
        {
            // Deletes before adds, stopping at the first host error.
            IdentifyAndCommitDeletedManualSsrChanges(beforePerson, afterPerson, transaction, changeResult);

            if (changeResult.HasHostErrors)
                return;

            IdentifyAndCommitAddedManualSsrChanges(beforePerson, afterPerson, transaction, changeResult);
        }

        private static void IdentifyAndCommitDeletedManualSsrChanges(Person beforePerson, Person afterPerson, ITransaction transaction,
            BookingFileHelperChangeResult changeResult)
        {
            var beforeManualSsrs = beforePerson != null ? beforePerson.ManualSpecialServiceRequests : null;
            var afterManualSsrs = afterPerson != null ? afterPerson.ManualSpecialServiceRequests : null;

            if (beforeManualSsrs != null)
            {
                //if the after ssr field is empty, this ssr was removed
                foreach (var beforeManualSsr in beforeManualSsrs.OrderByDescending(p => p.Number))
                {
                    var afterManualSsr = afterManualSsrs.GetMatchingManualSsr(beforeManualSsr);

                    if (afterManualSsr == null)
                    {
                        transaction.AddNodeToTransaction(beforeManualSsr, TransactionAction.Delete);
                        changeResult.SetHasSSRChanges();

                        if (!SendTransactionAndSetViewModel(transaction, changeResult, CustomerInformationTabs.Security))
                        {
                            changeResult.SetViewModelInError(beforeManualSsr.ID);
                        }
                    }

                    if (changeResult.HasHostErrors)
                        return;
                }
            }
        }

        private static void IdentifyAndCommitAddedManualSsrChanges(Person beforePerson, Person afterPerson, ITransaction transaction,
            BookingFileHelperChangeResult changeResult)
        {
            var beforeManualSsrs = beforePerson != null ? beforePerson.ManualSpecialServiceRequests : null;
            var afterManualSsrs = afterPerson != null ? afterPerson.ManualSpecialServiceRequests : null;

            if (afterManualSsrs != null)
            {
                //if the before ssr field is empty, this ssr was added
                if (beforeManualSsrs != null)
                {
                    foreach (var afterManualSsr in afterManualSsrs)
                    {
                        var beforeManualSsr = beforeManualSsrs.GetMatchingManualSsr(afterManualSsr);

                        if (beforeManualSsr == null)
                        {
                            // An added SSR is sent as a new programmatic SSR built from code, text
                            // and the after person, not as the manual SSR object itself.
                            var newManual = new BookingFileProgrammaticSsr(afterManualSsr.Code, afterManualSsr.Text, afterPerson);

                            transaction.AddNodeToTransaction(newManual, TransactionAction.Add);
                            changeResult.SetHasSSRChanges();

                            if (!SendTransactionAndSetViewModel(transaction, changeResult, CustomerInformationTabs.Security))
                            {
                                changeResult.SetViewModelInError(afterManualSsr.ID);
                            }
                        }

                        if (changeResult.HasHostErrors)
                            return;
                    }
                }
                else
                {
                    // With no before list (for example, a passenger new in this edit), every
                    // non-null after SSR is added.
                    foreach (var afterManualSsr in afterManualSsrs)
                    {
                        if (afterManualSsr != null)
                        {
                            //no matching person, add them all
                            var newManual = new BookingFileProgrammaticSsr(afterManualSsr.Code, afterManualSsr.Text, afterPerson);

                            transaction.AddNodeToTransaction(newManual, TransactionAction.Add);
                            changeResult.SetHasSSRChanges();

                            if (!SendTransactionAndSetViewModel(transaction, changeResult, CustomerInformationTabs.Security))
                            {
                                changeResult.SetViewModelInError(afterManualSsr.ID);
                            }
                        }

                        if (changeResult.HasHostErrors)
                            return;
                    }
                }
            }
        }

        /// <summary>
        /// Mutates the person it is given. Callers run it on both the before and after person so
        /// their SSR texts are compared in the same stripped form.
        /// </summary>
        private static void StripTrailingIdentifiersFromSsr(Person beforePerson)
        {
            var manualSsrs = beforePerson.ManualSpecialServiceRequests;

            // Removes a trailing " -<digit><letters>/<letters>" tail from SSR text, ignoring case.
            // For example, "VGML -1SMITH/JOHN" becomes "VGML". The text is changed in place on the
            // passed person, so every later comparison and host send sees the stripped text.
            // ManualSpecialServiceRequests must not be null here, or the foreach throws.
            var regex = new Regex(@"\s-\d([A-Z]*)\/([A-Z]*)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

            foreach (var manualSsr in manualSsrs)
            {
                manualSsr.Text = regex.Replace(manualSsr.Text, string.Empty);
            }
        }
    }
}
