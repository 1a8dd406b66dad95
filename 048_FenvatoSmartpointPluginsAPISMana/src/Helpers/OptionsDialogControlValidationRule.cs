/*
 * Builds one error report for the APIS data of a list of passengers before the options dialog is
 * posted. Validate walks the passengers in order and, for each section whose IsEnabled flag is
 * set, calls a matching private checker. Each checker sorts missing fields and badly formatted
 * fields into two lists; if either is non-empty it sets the shared ref flag and returns a block
 * made of a leading line break, the section title from Resources and one line per list. Validate
 * then puts a heading with the passenger number in front of that passenger's blocks and separates
 * passengers with line breaks. An empty string means nothing failed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Documents;
using Fenvato.Smartpoint.Plugins.APISManager.Models;
using Fenvato.Smartpoint.Plugins.APISManager.Properties;

namespace Fenvato.Smartpoint.Plugins.APISManager.Helpers
{
    /// <summary>
    /// Class to validate text entry in the OptionsDialog when it's post
    /// </summary>
    public static class OptionsDialogControlValidationRule
    {
        /// <summary>
        /// Letters A–Z in either case and whitespace only, with at least one character, so "Mary
        /// Ann" matches while "O'Neil", "Jo3" and the empty string do not.
        /// </summary>
        private const string AlphabeticOnlyRegularExpression = "^([a-zA-Z]|\\s)+$";
        /// <summary>
        /// Same as the alphabetic pattern but also allows digits 0–9; used here for visa document
        /// numbers and redress numbers.
        /// </summary>
        private const string NonSpecialRegularExpression = "^([a-zA-Z0-9]|\\s)+$";
        /// <summary>
        /// Accepts ASCII digits and whitespace only, with at least one character.
        /// </summary>
        private const string NumericOnlyRegularExpression = @"^([0-9]|\s)+$";

        /// <summary>
        /// Validate controls values from each passenger
        /// </summary>
        /// <param name="passengersCollection">The list of passenger</param>
        /// <returns>Error messages for the user</returns>
        public static string Validate(ObservableCollection<PaxModel> passengersCollection)
        {
            // Set only when some passenger produced a message; it decides between returning
            // string.Empty and the built report.
            bool errorFound = false;
            StringBuilder messageBuilder = new StringBuilder();

            // A null or empty collection skips the loop, so the method returns string.Empty.
            if (passengersCollection != null && passengersCollection.Any())
            {
                foreach (PaxModel passenger in passengersCollection)
                {
                    // Reset for each passenger and passed by ref to every section checker; a
                    // checker only ever sets it to true, so one failing section marks the whole
                    // passenger as failing.
                    bool passengerWithErrors = false;
                    StringBuilder passengerMessageBuilder = new StringBuilder();

                    // A section is checked only when enabled, so disabled sections never report,
                    // whatever they contain. Each section property is read here without a null
                    // test, so it must be non-null for every passenger.
                    if (passenger.DocsPrimary.IsEnabled)
                    {
                        passengerMessageBuilder.Append(FindErrorPrimaryDocs(passenger, ref passengerWithErrors));
                    }

                    if (passenger.DocsTsaVisa.IsEnabled)
                    {
                        passengerMessageBuilder.Append(FindErrorVisaDocs(passenger, ref passengerWithErrors));
                    }

                    if (passenger.DocoVisa.IsEnabled)
                    {
                        passengerMessageBuilder.Append(FindErrorVisaDoco(passenger, ref passengerWithErrors));
                    }

                    if (passenger.DocoRedress.IsEnabled)
                    {
                        passengerMessageBuilder.Append(FindErrorRedressDoco(passenger, ref passengerWithErrors));
                    }

                    if (passenger.DocaDestinationAddress.IsEnabled)
                    {
                        passengerMessageBuilder.Append(FindErrorDestinationDoca(passenger, ref passengerWithErrors));
                    }

                    if (passenger.DocaHomeAddress.IsEnabled)
                    {
                        passengerMessageBuilder.Append(FindErrorHomeDoca(passenger, ref passengerWithErrors));
                    }

                    if (passengerWithErrors)
                    {
                        // The heading is inserted at the front after all sections have run,
                        // because only then is it known whether the passenger has errors. Example:
                        // passenger 2 with only a missing gender in the primary section yields
                        // MESSAGE_LITERAL_PASSENGER, "2", MESSAGE_LITERAL_EMPTY_MANDATOY_FIELDS, a
                        // new line, MESSAGE_LITERAL_PRIMARY_DOC_INFO, a new line,
                        // MESSAGE_LITERAL_EMPTY and the gender label.
                        passengerMessageBuilder.Insert(0, Resources.MESSAGE_LITERAL_PASSENGER + passenger.PassengerNumber
                            + Resources.MESSAGE_LITERAL_EMPTY_MANDATOY_FIELDS);

                        // Adds a separating line break only when an earlier passenger has already
                        // written text, so the report never starts with a blank line.
                        if (!string.IsNullOrEmpty(messageBuilder.ToString()))
                        {
                            passengerMessageBuilder.Insert(0, Environment.NewLine);
                        }

                        messageBuilder.Append(passengerMessageBuilder);
                        errorFound = true;
                    }
                }
            }

            if (!errorFound)
            {
                return string.Empty;
            }

            return messageBuilder.ToString();
        }

        /// <summary>
        /// Says if there are errors in the documentation primary sections of the passenger APIS
        /// </summary>
        /// <param name="passenger">Passenger</param>
        /// <param name="errorFound">true if there are errors; otherwise false</param>
        /// <returns>A message with documentation primary sections errors</returns>
        private static string FindErrorPrimaryDocs(PaxModel passenger, ref bool errorFound)
        {
            // Stays empty when the passenger or its primary section is null, or when every check
            // passes.
            string errorMessage = string.Empty;

            if (passenger?.DocsPrimary != null)
            {
                // Missing values go to emptyErrors, and values that are present but malformed go
                // to validationErrors; each list becomes its own line in the message.
                List<string> validationErrors = new List<string>();
                List<string> emptyErrors = new List<string>();
                StringBuilder errors = new StringBuilder(Resources.MESSAGE_LITERAL_PRIMARY_DOC_INFO);

                // Selection fields count as missing when null, while text fields count as missing
                // only when exactly equal to the empty string.
                if (passenger.DocsPrimary.DocumentType == null)
                {
                    emptyErrors.Add(Resources.MESSAGE_LITERAL_DOCUMENT_TYPE);
                }

                if (passenger.DocsPrimary.IssueCountry == null)
                {
                    emptyErrors.Add(Resources.MESSAGE_LITERAL_COUNTRY_OF_ISSUE);
                }

                if (passenger.DocsPrimary.Nationality == null)
                {
                    emptyErrors.Add(Resources.MESSAGE_LITERAL_NATIONALITY);
                }

                if (passenger.DocsPrimary.SurName == string.Empty)
                {
                    emptyErrors.Add(Resources.MESSAGE_LITERAL_LAST_NAME);
                }

                // An empty surname also fails this pattern, which needs at least one character, so
                // it is listed both as missing and as malformed. Regex.IsMatch throws
                // ArgumentNullException on null input, so SurName must not be null here.
                if (!Regex.IsMatch(passenger.DocsPrimary.SurName, AlphabeticOnlyRegularExpression))
                {
                    validationErrors.Add(Resources.MESSAGE_LITERAL_LAST_NAME);
                }

                if (passenger.DocsPrimary.FirstName == string.Empty)
                {
                    emptyErrors.Add(Resources.MESSAGE_LITERAL_FIRST_NAME);
                }

                if (!Regex.IsMatch(passenger.DocsPrimary.FirstName, AlphabeticOnlyRegularExpression))
                {
                    validationErrors.Add(Resources.MESSAGE_LITERAL_FIRST_NAME);
                }

                // The second name is optional: it is checked against the pattern only when it is
                // not empty.
                if (passenger.DocsPrimary.SecondName != string.Empty &&
                    !Regex.IsMatch(passenger.DocsPrimary.SecondName, AlphabeticOnlyRegularExpression))
                {
                    validationErrors.Add(Resources.MESSAGE_LITERAL_LAST_NAME);
                }

                if (passenger.DocsPrimary.DocumentNumber == string.Empty)
                {
                    emptyErrors.Add(Resources.MESSAGE_LITERAL_DOCUMENT_NUMBER);
                }

                if (passenger.DocsPrimary.Gender == null)
                {
                    emptyErrors.Add(Resources.MESSAGE_LITERAL_GENDER);
                }

                if (passenger.DocsPrimary.DocumentExpiryDate == string.Empty)
                {
                    emptyErrors.Add(Resources.MESSAGE_LITERAL_DOC_EXPIRY_DATE);
                }

                if (passenger.DocsPrimary.DateOfBirth == string.Empty)
                {
                    emptyErrors.Add(Resources.MESSAGE_LITERAL_DATE_BIRTH);
                }

                // The date flags are read only when the text has non-space characters, so an empty
                // date is reported once, as missing, and not also as malformed.
                if (!string.IsNullOrWhiteSpace(passenger.DocsPrimary.DateOfBirth) && passenger.DocsPrimary.IsInvalidDateOfBirth)
                {
                    validationErrors.Add(Resources.MESSAGE_LITERAL_DATE_BIRTH);
                }

                if (!string.IsNullOrWhiteSpace(passenger.DocsPrimary.DocumentExpiryDate)
                    && passenger.DocsPrimary.IsInvalidDocumentExpiryDate)
                {
                    validationErrors.Add(Resources.MESSAGE_LITERAL_DOC_EXPIRY_DATE);
                }

                // The leading new line separates this block from the passenger heading or from the
                // previous section's block.
                if (validationErrors.Any() || emptyErrors.Any())
                {
                    errorFound = true;
                    errors.Insert(0, Environment.NewLine);

                    if (emptyErrors.Any())
                    {
                        errors.Append(Environment.NewLine);
                        errors.Append(Resources.MESSAGE_LITERAL_EMPTY);
                        errors.Append(string.Join(", ", emptyErrors));
                    }

                    // The primary section labels its format line with
                    // MESSAGE_LITERAL_CHECK_FORMAT; the other sections use
                    // MESSAGE_LITERAL_VALIDATION.
                    if (validationErrors.Any())
                    {
                        errors.Append(Environment.NewLine);
                        errors.Append(Resources.MESSAGE_LITERAL_CHECK_FORMAT);
                        errors.Append(string.Join(", ", validationErrors));
                    }

                    errorMessage = errors.ToString();
                }
            }

            return errorMessage;
        }

        /// <summary>
        /// Says if there are errors in the documentation visa sections of the passenger APIS
        /// </summary>
        /// <param name="passenger">Passenger</param>
        /// <param name="errorFound">true if there are errors; otherwise false</param>
        /// <returns>A message with documentation visa sections errors</returns>
        private static string FindErrorVisaDocs(PaxModel passenger, ref bool errorFound)
        {
            // Same layout as the primary check, applied to the DocsTsaVisa section with fewer
            // fields and MESSAGE_LITERAL_TSA_SECURE_FLIGHT as the title.
            string errorMessage = string.Empty;

            if (passenger?.DocsTsaVisa != null)
            {
                List<string> validationErrors = new List<string>();
                List<string> emptyErrors = new List<string>();
                StringBuilder errors = new StringBuilder(Resources.MESSAGE_LITERAL_TSA_SECURE_FLIGHT);

                // The surname is only checked against the pattern; because the pattern needs at
                // least one character, an empty surname is reported as malformed rather than as
                // missing.
                if (!Regex.IsMatch(passenger.DocsTsaVisa.SurName, AlphabeticOnlyRegularExpression))
                {
                    validationErrors.Add(Resources.MESSAGE_LITERAL_LAST_NAME);
                }

                // An empty first name lands in both lists, because it also fails the pattern check
                // that follows.
                if (passenger.DocsTsaVisa.FirstName == string.Empty)
                {
                    emptyErrors.Add(Resources.MESSAGE_LITERAL_FIRST_NAME);
                }

                if (!Regex.IsMatch(passenger.DocsTsaVisa.FirstName, AlphabeticOnlyRegularExpression))
                {
                    validationErrors.Add(Resources.MESSAGE_LITERAL_FIRST_NAME);
                }

                if (passenger.DocsTsaVisa.SecondName != string.Empty &&
                    !Regex.IsMatch(passenger.DocsTsaVisa.SecondName, AlphabeticOnlyRegularExpression))
                {
                    validationErrors.Add(Resources.MESSAGE_LITERAL_LAST_NAME);
                }

                if (passenger.DocsTsaVisa.Gender == null)
                {
                    emptyErrors.Add(Resources.MESSAGE_LITERAL_GENDER);
                }

                if (passenger.DocsTsaVisa.DateOfBirth == string.Empty)
                {
                    emptyErrors.Add(Resources.MESSAGE_LITERAL_DATE_BIRTH);
                }

                // As in the primary check, an empty date of birth is reported only as missing.
                if (!string.IsNullOrWhiteSpace(passenger.DocsTsaVisa.DateOfBirth) && passenger.DocsTsaVisa.IsInvalidDateOfBirth)
                {
                    validationErrors.Add(Resources.MESSAGE_LITERAL_DATE_BIRTH);
                }

                if (validationErrors.Any() || emptyErrors.Any())
                {
                    errorFound = true;
                    errors.Insert(0, Environment.NewLine);

                    if (emptyErrors.Any())
                    {
                        errors.Append(Environment.NewLine);
                        errors.Append(Resources.MESSAGE_LITERAL_EMPTY);
                        errors.Append(string.Join(", ", emptyErrors));
                    }

                    if (validationErrors.Any())
                    {
                        errors.Append(Environment.NewLine);
                        errors.Append(Resources.MESSAGE_LITERAL_VALIDATION);
                        errors.Append(string.Join(", ", validationErrors));
                    }

                    errorMessage = errors.ToString();
                }
            }

            return errorMessage;
        }

        /// <summary>
        /// Says if there are errors in the documentation visa sections of the passenger APIS
        /// </summary>
        /// <param name="passenger">Passenger</param>
        /// <param name="errorFound">true if there are errors; otherwise false</param>
        /// <returns>A message with documentation visa sections errors</returns>
        private static string FindErrorVisaDoco(PaxModel passenger, ref bool errorFound)
        {
            string errorMessage = string.Empty;

            if (passenger?.DocoVisa != null)
            {
                List<string> validationErrors = new List<string>();
                List<string> emptyErrors = new List<string>();
                StringBuilder errors = new StringBuilder(Resources.MESSAGE_LITERAL_DOCO_VISA_TRAVEL_INFO);

                // The number is mandatory only when the document type's Value equals
                // NonLocalizableResources.DOCTYPE_CODE_V_VISA; the ?. and the null test keep an
                // unset type from throwing. For any other type a blank number passes, while a
                // non-blank number is always checked against letters, digits and whitespace.
                if (passenger.DocoVisa.DocumentType?.Value != null
                    && passenger.DocoVisa.DocumentType.Value.Equals(NonLocalizableResources.DOCTYPE_CODE_V_VISA)
                    && string.IsNullOrWhiteSpace(passenger.DocoVisa.VisaDocumentNumber))
                {
                    emptyErrors.Add(Resources.MESSAGE_LITERAL_VISA_DOCUMENT_NUMBER);
                }
                else if (!string.IsNullOrWhiteSpace(passenger.DocoVisa.VisaDocumentNumber)
                    && !Regex.IsMatch(passenger.DocoVisa.VisaDocumentNumber, NonSpecialRegularExpression))
                {
                    validationErrors.Add(Resources.MESSAGE_LITERAL_VISA_DOCUMENT_NUMBER);
                }

                // The issue date follows the same rule. It is required for the visa type;
                // otherwise it is checked only when filled in, using the model's
                // IsInvalidDateOfIssue flag.
                if (passenger.DocoVisa.DocumentType?.Value != null
                    && passenger.DocoVisa.DocumentType.Value.Equals(NonLocalizableResources.DOCTYPE_CODE_V_VISA)
                    && string.IsNullOrWhiteSpace(passenger.DocoVisa.DateOfIssue))
                {
                    emptyErrors.Add(Resources.MESSAGE_LITERAL_DOC_ISSUE_DATE);
                }
                else if (!string.IsNullOrWhiteSpace(passenger.DocoVisa.DateOfIssue)
                    && passenger.DocoVisa.IsInvalidDateOfIssue)
                {
                    validationErrors.Add(Resources.MESSAGE_LITERAL_DOC_ISSUE_DATE);
                }

                // Appends to the same two lists, so an expiry-date problem is listed after any
                // number or issue-date problem.
                ValidateDocoVisaExpiryDate(passenger, validationErrors, emptyErrors);

                if (validationErrors.Any() || emptyErrors.Any())
                {
                    errorFound = true;
                    errors.Insert(0, Environment.NewLine);

                    if (emptyErrors.Any())
                    {
                        errors.Append(Environment.NewLine);
                        errors.Append(Resources.MESSAGE_LITERAL_EMPTY);
                        errors.Append(string.Join(", ", emptyErrors));
                        // Only this section appends MESSAGE_LITERAL_VISA_REQUIRED_FIELD_MISSING
                        // after its list of missing fields.
                        errors.Append(Resources.MESSAGE_LITERAL_VISA_REQUIRED_FIELD_MISSING);
                    }

                    if (validationErrors.Any())
                    {
                        errors.Append(Environment.NewLine);
                        errors.Append(Resources.MESSAGE_LITERAL_VALIDATION);
                        errors.Append(string.Join(", ", validationErrors));
                    }

                    errorMessage = errors.ToString();
                }
            }

            return errorMessage;
        }

        /// <summary>
        /// Adds the visa expiry-date result to the caller's lists instead of returning it. Does
        /// nothing when any argument is null, and checks the date only while the visa section is
        /// enabled and its expiry date is visible. A blank date counts as missing; otherwise the
        /// model's IsInvalidDocumentExpiryDate flag decides.
        /// </summary>
        private static void ValidateDocoVisaExpiryDate(PaxModel passenger, List<string> validationErrors, List<string> emptyErrors)
        {
            if (passenger == null || validationErrors == null || emptyErrors == null)
            {
                return;
            }

            if (passenger.DocoVisa != null && passenger.DocoVisa.IsEnabled && passenger.DocoVisa.IsExpiryDateVisible)
            {
                // IsNullOrWhiteSpace here, unlike the exact empty-string tests in the other
                // checks, treats a date made only of spaces as missing.
                if (string.IsNullOrWhiteSpace(passenger.DocoVisa.DocumentExpiryDate))
                {
                    emptyErrors.Add(Resources.MESSAGE_LITERAL_VISA_EXPIRY_DATE);
                }
                else if (passenger.DocoVisa.IsInvalidDocumentExpiryDate)
                {
                    validationErrors.Add(Resources.MESSAGE_LITERAL_DOC_EXPIRY_DATE);
                }
            }
        }

        /// <summary>
        /// Says if there are errors in the documentation redress sections of the passenger APIS
        /// </summary>
        /// <param name="passenger">Passenger</param>
        /// <param name="errorFound">true if there are errors; otherwise false</param>
        /// <returns>A message with documentation redress sections errors</returns>
        private static string FindErrorRedressDoco(PaxModel passenger, ref bool errorFound)
        {
            // The passenger and its DocoRedress section must be non-null; Validate meets this,
            // since it has already read DocoRedress.IsEnabled before calling.
            List<string> validationErrors = new List<string>();
            List<string> emptyErrors = new List<string>();
            StringBuilder errors = new StringBuilder(Resources.MESSAGE_LITERAL_DOCO_REDRESS);

            // The redress number is optional: an empty one passes, and anything else must be
            // letters, digits and whitespace, so "AB 123" passes and "AB-123" fails.
            if (passenger.DocoRedress.RedressNumber != string.Empty && !Regex.IsMatch(passenger.DocoRedress.RedressNumber, NonSpecialRegularExpression))
            {
                validationErrors.Add(Resources.MESSAGE_LITERAL_REDRESS_NUMBER);
            }

            if (validationErrors.Any() || emptyErrors.Any())
            {
                errorFound = true;
                errors.Insert(0, Environment.NewLine);

                if (emptyErrors.Any())
                {
                    errors.Append(Environment.NewLine);
                    errors.Append(Resources.MESSAGE_LITERAL_EMPTY);
                    errors.Append(string.Join(", ", emptyErrors));
                }

                if (validationErrors.Any())
                {
                    errors.Append(Environment.NewLine);
                    errors.Append(Resources.MESSAGE_LITERAL_VALIDATION);
                    errors.Append(string.Join(", ", validationErrors));
                }

                // Returns directly with the same block layout as the other checks: a leading new
                // line, the title, then the format line.
                return errors.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Says if there are errors in the documentation destination sections of the passenger APIS
        /// </summary>
        /// <param name="passenger">Passenger</param>
        /// <param name="errorFound">true if there are errors; otherwise false</param>
        /// <returns>A message with documentation destination sections errors</returns>
        private static string FindErrorDestinationDoca(PaxModel passenger, ref bool errorFound)
        {
            // Same precondition and block layout as the redress check, applied to the destination
            // address.
            List<string> validationErrors = new List<string>();
            List<string> emptyErrors = new List<string>();
            StringBuilder errors = new StringBuilder(Resources.MESSAGE_LITERAL_DOCA_DESTINATION);

            // Country is a selection and counts as missing when null; the text fields below count
            // as missing only when exactly empty.
            if (passenger.DocaDestinationAddress.Country == null)
            {
                emptyErrors.Add(Resources.MESSAGE_LITERAL_COUNTRY);
            }

            if (passenger.DocaDestinationAddress.City == string.Empty)
            {
                emptyErrors.Add(Resources.MESSAGE_LITERAL_CITY);
            }

            // Once filled in, the city must be letters and whitespace; the non-empty test keeps an
            // empty city from being reported twice.
            if (passenger.DocaDestinationAddress.City != string.Empty
                && !Regex.IsMatch(passenger.DocaDestinationAddress.City, AlphabeticOnlyRegularExpression))
            {
                validationErrors.Add(Resources.MESSAGE_LITERAL_CITY);
            }

            // Address detail, state or province, and zip code are only checked for emptiness, with
            // no format rule.
            if (passenger.DocaDestinationAddress.AddressDetail == string.Empty)
            {
                emptyErrors.Add(Resources.MESSAGE_LITERAL_ADDRESS_DETAIL);
            }

            if (passenger.DocaDestinationAddress.StateOrProvince == string.Empty)
            {
                emptyErrors.Add(Resources.MESSAGE_LITERAL_STATE_OR_PROVINCE);
            }

            if (passenger.DocaDestinationAddress.ZipCode == string.Empty)
            {
                emptyErrors.Add(Resources.MESSAGE_LITERAL_ZIP_CODE);
            }

            if (validationErrors.Any() || emptyErrors.Any())
            {
                errorFound = true;
                errors.Insert(0, Environment.NewLine);

                if (emptyErrors.Any())
                {
                    errors.Append(Environment.NewLine);
                    errors.Append(Resources.MESSAGE_LITERAL_EMPTY);
                    errors.Append(string.Join(", ", emptyErrors));
                }

                if (validationErrors.Any())
                {
                    errors.Append(Environment.NewLine);
                    errors.Append(Resources.MESSAGE_LITERAL_VALIDATION);
                    errors.Append(string.Join(", ", validationErrors));
                }

                return errors.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Says if there are errors in the documentation home sections of the passenger APIS
        /// </summary>
        /// <param name="passenger">Passenger</param>
        /// <param name="errorFound">true if there are errors; otherwise false</param>
        /// <returns>A message with documentation home sections errors</returns>
        private static string FindErrorHomeDoca(PaxModel passenger, ref bool errorFound)
        {
            // Same checks, order and layout as the destination address, applied to the home
            // address with MESSAGE_LITERAL_DOCA_HOME as the title.
            List<string> validationErrors = new List<string>();
            List<string> emptyErrors = new List<string>();
            StringBuilder errors = new StringBuilder(Resources.MESSAGE_LITERAL_DOCA_HOME);

            if (passenger.DocaHomeAddress.Country == null)
            {
                emptyErrors.Add(Resources.MESSAGE_LITERAL_COUNTRY);
            }

            if (passenger.DocaHomeAddress.City == string.Empty)
            {
                emptyErrors.Add(Resources.MESSAGE_LITERAL_CITY);
            }

            // As for the destination city, the pattern applies only to a non-empty city, so an
            // empty city is reported once, as missing.
            if (passenger.DocaHomeAddress.City != string.Empty
                && !Regex.IsMatch(passenger.DocaHomeAddress.City, AlphabeticOnlyRegularExpression))
            {
                validationErrors.Add(Resources.MESSAGE_LITERAL_CITY);
            }

            if (passenger.DocaHomeAddress.AddressDetail == string.Empty)
            {
                emptyErrors.Add(Resources.MESSAGE_LITERAL_ADDRESS_DETAIL);
            }

            if (passenger.DocaHomeAddress.StateOrProvince == string.Empty)
            {
                emptyErrors.Add(Resources.MESSAGE_LITERAL_STATE_OR_PROVINCE);
            }

            if (passenger.DocaHomeAddress.ZipCode == string.Empty)
            {
                emptyErrors.Add(Resources.MESSAGE_LITERAL_ZIP_CODE);
            }

            if (validationErrors.Any() || emptyErrors.Any())
            {
                errorFound = true;
                errors.Insert(0, Environment.NewLine);

                if (emptyErrors.Any())
                {
                    errors.Append(Environment.NewLine);
                    errors.Append(Resources.MESSAGE_LITERAL_EMPTY);
                    errors.Append(string.Join(", ", emptyErrors));
                }

                if (validationErrors.Any())
                {
                    errors.Append(Environment.NewLine);
                    errors.Append(Resources.MESSAGE_LITERAL_VALIDATION);
                    errors.Append(string.Join(", ", validationErrors));
                }

                return errors.ToString();
            }

            return string.Empty;
        }
    }
}
