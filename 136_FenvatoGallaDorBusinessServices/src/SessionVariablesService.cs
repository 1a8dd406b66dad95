using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.Smartpoint.Enterprise.Utilities;
using Fenvato.GallaDor.Business.Interfaces;
using Fenvato.GallaDor.Data.Interfaces;
using Fenvato.GallaDor.Framework.Constants;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.TravelData;

namespace Fenvato.GallaDor.Business.Services
{
    /// <summary>
    /// <see cref="ISessionVariablesService"/> implementation
    /// </summary>
    public class SessionVariablesService : ISessionVariablesService
    {
        /// <summary>
        /// US culture
        /// </summary>
        private const string UsCulture = "en-US";

        /// <summary>
        /// Current date with a specific format
        /// </summary>
        private static Regex currentDateRegex = new Regex(@"%CURDATE\((?<FORMAT>[a-zA-Z\-\\\/]*)\)%", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// Current date Plus days with a specific format
        /// </summary>
        private static Regex currentDatePlusDaysRegex = new Regex(@"\(?(" + currentDateRegex + @"\+\d{1,})\)?|\(?(\d{1,}\+ " + currentDateRegex + @")\)?", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// Flow service
        /// </summary>
        private readonly IFlowService flowService;

        /// <summary>
        /// Sessio repository
        /// </summary>
        private readonly ISessionVariablesRepository sessionRepository;

        /// <summary>
        /// Booking file service
        /// </summary>
        private readonly IBookingFileService bookingFileService;

        /// <summary>
        /// Core service
        /// </summary>
        private readonly ISmartpointCoreService smartpointCoreService;

        /// <summary>
        /// Tenant repository
        /// </summary>
        private readonly ITenantRepository tenantRepository;

        /// <summary>
        /// Traveldata service
        /// </summary>
        private readonly ITraveldataService traveldataService;

        /// <summary>
        /// Initializes a new instance of the <see cref="SessionVariablesService"/> class.
        /// </summary>
        /// <param name="flowService">The flow service.</param>
        /// <param name="smartpointCoreService">The core service.</param>
        /// <param name="sessionRepository">The session repository.</param>
        /// <param name="bookingFileService">The booking file service.</param>
        /// <param name="tenantRepository">The tenant repository</param>
        /// <param name="traveldataService">The Traveldata service</param>
        public SessionVariablesService(
            IFlowService flowService,
            ISmartpointCoreService smartpointCoreService,
            ISessionVariablesRepository sessionRepository,
            IBookingFileService bookingFileService,
            ITenantRepository tenantRepository,
            ITraveldataService traveldataService)
        {
            this.flowService = flowService;
            this.sessionRepository = sessionRepository;
            this.bookingFileService = bookingFileService;
            this.smartpointCoreService = smartpointCoreService;
            this.tenantRepository = tenantRepository;
            this.traveldataService = traveldataService;
        }

        /// <summary>
        /// Gets the escaped text representation of the dash, in the same string as the current date format.
        /// </summary>
        public string EscapingDashDateText
        {
            get
            {
                return "___";
            }
        }

        /// <summary>
        /// Gets the text with the replaced Session Variables.
        /// </summary>
        /// <param name="textToReplace">The text to replace.</param>
        /// <returns>
        /// The text with the replaced Session Variables.
        /// </returns>
        public string ResolveTextSessionVariables(string textToReplace)
        {
            foreach (Match matchingVariable in RegexExpressions.PercentagePlaceHolder.Matches(textToReplace))
            {
                // The lookup uses the placeholder name without its percent signs, scoped to the
                // current flow.
                SessionVariableDetail actualValue = this.sessionRepository.GetStringSessionVariableByNameAndFlow(matchingVariable.Value.Replace("%", string.Empty), this.flowService.CurrentFlow);
                
                if (actualValue == null)
                {
                    if (this.flowService.CurrentFlow == null)
                    {
                        continue;
                    }

                    // The default flow is consulted only when the current flow opts in. Without a
                    // current flow, an unknown placeholder is left in the text.
                    if (!this.flowService.CurrentFlow.UseDefaultNonConfigItem.HasValue || !this.flowService.CurrentFlow.UseDefaultNonConfigItem.Value)
                    {
                        continue;
                    }

                    actualValue = this.sessionRepository.GetStringSessionVariableByNameAndFlow(matchingVariable.Value.Replace("%", string.Empty), this.flowService.GetDefaultFlow());
                    if (actualValue == null)
                    {
                        continue;
                    }
                }

                // Replaces every occurrence of this placeholder text, not only the matched
                // occurrence.
                textToReplace = textToReplace.Replace(matchingVariable.Value, this.bookingFileService.GetTextFromCompositeMarking(actualValue.Description, this.bookingFileService.CurrentBookingFile));
            }

            return textToReplace;
        }

        /// <summary>
        /// Gets the text with the replaced System Variables.
        /// </summary>
        /// <param name="input">The parsed marking.</param>
        /// <returns>The text with the replaced System Variables.</returns>
        public string ResolveSystemVariables(string input)
        {
            // Restoring the '-' charachter, which has been replaced by escaping text for showing purposes.
            input = this.ResolveSystemVariablesUnescaped(input);
            // This runs after every substitution, so any "___" already present in the input also
            // becomes "-".
            return input.Replace(EscapingDashDateText, "-");
        }

        /// <summary>
        /// Applies all the system session variables but without removing the escaping date placeholder.
        /// </summary>
        /// <param name="input">The input string</param>
        /// <returns>The resolved input string</returns>
        public string ResolveSystemVariablesUnescaped(string input)
        {
            // Quick exit: every placeholder handled below contains "%", so text without one is
            // returned unchanged.
            if (!input.Contains("%"))
            {
                return input;
            }

            if (input.Contains("%PCC%"))
            {
                // Left-pads the PCC to four characters with zeros; for example, "7Q" becomes
                // "007Q". Longer values are kept as they are.
                input = input.Replace("%PCC%", this.smartpointCoreService.CurrentConnection.HostUserSettings.CurrentPcc.PadLeft(4, '0'));
            }

            if (input.Contains("%RECLOC%"))
            {
                input = input.Replace("%RECLOC%", this.bookingFileService.CurrentBookingFile.RecordLocator);
            }

            if (input.Contains("%FLOW ID%"))
            {
                input = input.Replace("%FLOW ID%", this.flowService.CurrentFlow != null ? this.flowService.CurrentFlow.BarIdentifier : string.Empty);
            }

            if (input.Contains("%PNRCREATIONDATE%"))
            {
                input = input.Replace("%PNRCREATIONDATE%", this.bookingFileService.CurrentBookingFile.CreationDate.ToString("ddMMM"));
            }

            if (input.Contains("%RECORDLOCATOR%"))
            {
                input = input.Replace("%RECORDLOCATOR%", this.bookingFileService.CurrentBookingFile.RecordLocator);
            }

            if (input.Contains("%PAXNUM%"))
            {
                input = input.Replace("%PAXNUM%", this.bookingFileService.CurrentBookingFile.Passengers.Count().ToString());
            }

            // Must run before the plain %CURDATE% replacement below, because a formatted
            // %CURDATE(...)% would otherwise not be recognised once that pass had run.
            input = this.ResolveCurrentDateVariable(input);

            if (input.Contains("%CORPORATEID%"))
            {
                string corporateMarking;
                Tenant currentTenant = this.tenantRepository.GetCurrentTenant();
                // Every GDS other than Apollo uses the Elsavan marking here, unlike FlowService,
                // which throws for other systems.
                if (this.traveldataService.CurrentGds == Gds.Apollo)
                {
                    corporateMarking = currentTenant.ApolloCorporateAccountMarkingElement + currentTenant.ApolloCorporateAccountMarkingText;
                }
                else
                {
                    corporateMarking = currentTenant.ElsavanCorporateAccountMarkingElement + currentTenant.ElsavanCorporateAccountMarkingText;
                }

                string markerValue = string.Empty;
                if (!string.IsNullOrEmpty(corporateMarking))
                {
                    markerValue = this.bookingFileService.GetTextFromMarking(corporateMarking, this.bookingFileService.CurrentBookingFile);
                }

                input = input.Replace("%CORPORATEID%", markerValue);
            }

            if (input.Contains("%CURDATE%"))
            {
                input = input.Replace("%CURDATE%", DateTime.Now.ToString("ddMMM"));
            }

            if (input.Contains("%CURRENT TIME%"))
            {
                // Formats a TimeSpan, so "hh" is hours from 0 to 23 in two digits; for example,
                // 14:05 becomes "1405". The culture has no effect on these digits.
                input = input.Replace("%CURRENT TIME%", DateTime.Now.TimeOfDay.ToString("hhmm", new System.Globalization.CultureInfo(UsCulture)));
            }

            if (input.Contains("%CURTIME%"))
            {
                // "h" on a TimeSpan is not a valid custom format specifier and throws
                // FormatException; the "hh" specifier used for %CURRENT TIME% above is valid.
                input = input.Replace("%CURTIME%", DateTime.Now.TimeOfDay.ToString("hmm", new System.Globalization.CultureInfo(UsCulture)));
            }

            return input;
        }

        /// <summary>
        /// Resolves the current date variables, with or without added days.
        /// </summary>
        /// <param name="textToResolve">Text to resolve</param>
        /// <returns>Replaced Text</returns>
        private string ResolveCurrentDateVariable(string textToResolve)
        {
            // The second check wraps the text in parentheses, but the pattern does not depend on
            // surrounding parentheses, so both checks give the same result.
            if (!currentDateRegex.IsMatch(textToResolve) && !currentDateRegex.IsMatch("(" + textToResolve + ")"))
            {
                return textToResolve;
            }

            string format = this.CorrectDateFormat(currentDateRegex.Match(textToResolve).Groups["FORMAT"].Value);
            foreach (Match match in currentDatePlusDaysRegex.Matches(textToResolve))
            {
                // Each plus-days match uses its own format. ReplaceDatePlusDays replaces the first
                // remaining plus-days match, which is this one.
                format = this.CorrectDateFormat(match.Groups["FORMAT"].Value);
                textToResolve = ReplaceDatePlusDays(currentDatePlusDaysRegex, textToResolve, format);
            }

            foreach (Match match in currentDateRegex.Matches(textToResolve))
            {
                format = this.CorrectDateFormat(match.Groups["FORMAT"].Value);
                textToResolve = textToResolve.Replace(
                    match.Value,
                    DateTime.Now.ToString(format, new System.Globalization.CultureInfo(UsCulture)).Replace("-", this.EscapingDashDateText));
            }

            return textToResolve;
        }

        /// <summary>
        /// Corrects a c# incompatibilites
        /// </summary>
        /// <param name="format">Format to correct</param>
        /// <returns>Corrected format</returns>
        private string CorrectDateFormat(string format)
        {
            // Lower-cases the day and year letters and leaves everything else as written; for
            // example, "DDMMMYY" becomes "ddMMMyy", while "MM" for month stays as it is.
            return Regex.Replace(
                format,
                "D|Y",
                m => m.Value.ToLower(),
                RegexOptions.Compiled | RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Gets the session variables by name and flow id.
        /// </summary>
        /// <param name="name">The session variable name.</param>
        /// <returns>The session variables.</returns>
        public List<SessionVariableDetail> GetListSessionVariableByNameAndFlow(string name)
        {
            if (this.flowService.CurrentFlow != null)
            {
                // Without a current flow, an empty list is returned rather than querying without
                // flow scope.
                return this.sessionRepository.GetListSessionVariableByNameAndFlow(name, this.flowService.CurrentFlow);
            }

            return new List<SessionVariableDetail>();
        }

        /// <summary>
        /// Gets the external connection session variables by name and flow id.
        /// </summary>
        /// <param name="name">The session variable name.</param>
        /// <returns>The session variables.</returns>
        public ExternalConnection GetExternalConnectionSessionVariableByNameAndFlow(string name)
        {
            if (this.flowService.CurrentFlow != null)
            {
                return this.sessionRepository.GetExternalConnectionSessionVariableByNameAndFlow(name, this.flowService.CurrentFlow);
            }

            return null;
        }

        /// <summary>
        /// Gets the text with replaced date, Date + days, Date - days
        /// </summary>
        /// <param name="currentDateRegex">The current date regex</param>
        /// <param name="input">Text to replace</param>
        /// <param name="format">Text format</param>
        /// <returns>The replaced text</returns>
        private static string ReplaceDatePlusDays(Regex currentDateRegex, string input, string format)
        {
            // Reads the day count from the side of the plus sign that is not the date token. For
            // "(%CURDATE(ddMMM)%+3)" and "3+ %CURDATE(ddMMM)%" this gives 3.
            double days = Double.Parse(Regex.Replace(currentDateRegex.Match(input).Value, @"\(|\)", string.Empty).Split('+').First(p => !p.Contains("%")));
            string newDateString = string.Empty;

            DateTime newDate = DateTime.Now;
            newDate = newDate.AddDays(days);
            // The US culture fixes the English month names, and the upper-casing turns "Mar" into
            // "MAR".
            newDateString = newDate.ToString(format, new System.Globalization.CultureInfo(UsCulture)).ToUpper(System.Globalization.CultureInfo.InvariantCulture);

            // Replaces only the first plus-days match in the text with this date.
            return currentDateRegex.Replace(input, newDateString, 1);
        }
    }
}
