/*
 * Holds the session token pair and agency data for the running process, shared through the lazily
 * created Instance singleton. The token pair comes from a host response of the form
 * "security/session": either the token command is sent through a CommunicationFactory, or the
 * caller supplies the text. IsValid then compares the pair's age in minutes against the
 * ZTokenTimeOut setting. Agency values are checked through ValidationHelper and refused with one
 * ArgumentException listing every failed check. The CreateSessionToken methods change the object
 * they are called on but return Instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Fenvato.TravelData.Domain;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Properties;

namespace Fenvato.TravelData.SharedServices
{
    public class TokenInfo
    {
        /// <summary>
        /// Sent alone when no valid agency data is supplied; otherwise CreateTokenCommand appends
        /// the agency values, separated by slashes.
        /// </summary>
        private const string CreateTokenTerminalCommandText = "ZTOKENCREATETAS";
        private static readonly object SyncRoot = new object();
        /// <summary>
        /// Volatile so that the unlocked null test in Instance sees a fully built object.
        /// TokenInfoInstance's setter and Clear write it without taking SyncRoot.
        /// </summary>
        private static volatile TokenInfo _instance;
        /// <summary>
        /// A usable response contains exactly one of these, splitting into the security token first
        /// and the session token second.
        /// </summary>
        private const char TokenDelimiterInTerminal = '/';

        /// <summary>
        /// Minutes, fixed for the life of this object; a later change to the setting affects only
        /// new instances.
        /// </summary>
        private readonly int _sessionExpiryDuration;
        /// <summary>
        /// Stays at default(DateTime) until tokens are assigned, so a fresh Instance reports
        /// IsValid false.
        /// </summary>
        private DateTime _sessionTokenCreateDateTime;

        /// <summary>
        /// Parameterless constructor used for bootstrapping the information from the saved settings cache.
        /// Do not use this directly, use the lazy singleton instead by referring to <see cref="Instance" />
        /// which will make sure a single instance is available and configured on the first reference.
        /// </summary>
        public TokenInfo()
        {
            _sessionExpiryDuration = System.Convert.ToInt32(Settings.Default.ZTokenTimeOut);
        }

        /// <summary>
        /// Sets both tokens and starts the validity clock now, so IsValid holds until ZTokenTimeOut
        /// minutes pass.
        /// </summary>
        public TokenInfo(string securityContextToken, string sessionToken)
        {
            Verify.ArgumentIsNotNullOrEmpty(nameof(securityContextToken), securityContextToken);
            Verify.ArgumentIsNotNullOrEmpty(nameof(sessionToken), sessionToken);

            SecurityContextToken = securityContextToken;
            SessionToken = sessionToken;
            _sessionTokenCreateDateTime = DateTime.Now;
            _sessionExpiryDuration = System.Convert.ToInt32(Settings.Default.ZTokenTimeOut);
        }

        /// <summary>
        /// Builds an agency-only object with no tokens; it is not stored as Instance.
        /// </summary>
        public TokenInfo(string agencyAccountNumber, string agencyCountryCode, string agencyCurrencyCode,
            string agencyGeographicCityCode, string originApplicationId, string traceId)
        {
            Verify.ArgumentIsNotNullOrEmpty(nameof(agencyAccountNumber), agencyAccountNumber);
            Verify.ArgumentIsNotNullOrEmpty(nameof(agencyCountryCode), agencyCountryCode);
            Verify.ArgumentIsNotNullOrEmpty(nameof(agencyCurrencyCode), agencyCurrencyCode);
            Verify.ArgumentIsNotNullOrEmpty(nameof(agencyGeographicCityCode), agencyGeographicCityCode);
            Verify.ArgumentIsNotNullOrEmpty("originApplicationID", originApplicationId);
            
            if (string.IsNullOrEmpty(traceId))
            {
                // A missing trace id is replaced by a new GUID string, so TraceId is never null or
                // empty after success.
                traceId = Guid.NewGuid().ToString();
            }

            string agencyAccountNumberTrimmed = TrimIataCodeFromApollo(agencyAccountNumber);
            string allAgencyValuesAreInvalid = ValidateAgencyValues(agencyAccountNumberTrimmed, agencyCountryCode,
                agencyCurrencyCode, agencyGeographicCityCode);

            if (string.IsNullOrEmpty(allAgencyValuesAreInvalid))
            {
                AgencyAccountNumber = agencyAccountNumberTrimmed;
                AgencyCountryCode = agencyCountryCode;
                AgencyCurrencyCode = agencyCurrencyCode;
                AgencyGeographicCityCode = agencyGeographicCityCode;
                OriginApplicationId = originApplicationId;
                TraceId = traceId;
            }
            else
            {
                // Nothing is assigned on failure; the message lists every failed check.
                throw new ArgumentException(allAgencyValuesAreInvalid);
            }
        }

        [Obsolete("You should use Fenvato.TravelData.TokenInfo.Instance instead. This property is going to be removed in Smartpoint 7.4.")]
        public static TokenInfo TokenInfoInstance
        {
            get { return Instance; }
            internal set { _instance = value; }
        }

        /// <summary>
        /// Double-checked creation: the first null test skips the lock once the object exists, and
        /// the ?? inside the lock stops a thread that waited on SyncRoot from replacing the object
        /// another thread just built. It is built with the parameterless constructor, so it starts
        /// with no tokens or agency data.
        /// </summary>
        public static TokenInfo Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (SyncRoot)
                    {
                        _instance = _instance ?? new TokenInfo();
                    }
                }

                return _instance;
            }
        }

        public string SecurityContextToken { get; internal set; }

        public string SessionToken { get; internal set; }

        public bool IsValid
        {
            get
            {
                // Example: with ZTokenTimeOut 20, a pair assigned 19.5 minutes ago is valid, and
                // one assigned exactly 20 minutes ago is not. The check is made on every read and
                // refreshes nothing.
                TimeSpan span = DateTime.Now.Subtract(_sessionTokenCreateDateTime);
                return span.TotalMinutes < _sessionExpiryDuration;
            }
        }

        //agency data
        public string AgencyAccountNumber { get; internal set; }

        public string AgencyCountryCode { get; internal set; }

        public string AgencyCurrencyCode { get; internal set; }

        public string DualCurrencyCode { get; internal set; }

        public string AgencyGeographicCityCode { get; internal set; }

        public string OriginApplicationId { get; internal set; }

        public string TraceId { get; internal set; }

        public bool AllAgencyValuesAreValid
        {
            get
            {
                // Runs the same checks as the agency constructor on the stored values.
                // GetTerminalTokenResponse uses the result to choose between the bare command and
                // the agency command.
                var validateAgencyValues = ValidateAgencyValues(AgencyAccountNumber, AgencyCountryCode, AgencyCurrencyCode, AgencyGeographicCityCode);
                if (string.IsNullOrEmpty(validateAgencyValues))
                {
                    return true;
                }

                return false;
            }
        }
        
        public void Clear()
        {
            // Drops only the shared reference: this object keeps its values, and the next read of
            // Instance builds a new object from settings.
            _instance = null;
        }

        /// <summary>
        /// Creates or re-assigns a ZTOKEN using the host connected communication factory component.
        /// If existing agency data can be applied when assigning this information, failing to do so
        /// might cause issues when leveraging the existing ZTOKEN and agency data (this is the fallback
        /// response in case the interface supplied from the calling source does not have).
        /// </summary>
        /// <param name="hostConnectedFactory">A host connected communication factory component instance</param>
        /// <param name="tokenInfoWithAgencyData">A ZTOKEN that might have agency data assigned or null</param>
        /// <returns>An assigned ZTOKEN with or without agency data</returns>
        public TokenInfo CreateSessionToken(CommunicationFactory hostConnectedFactory, TokenInfo tokenInfoWithAgencyData)
        {
            // When the host returns the same security token but a different session token, the
            // new session token is taken as a refresh and assigned.
            Verify.ArgumentIsNotNull(nameof(hostConnectedFactory), hostConnectedFactory);

            // The command is sent and the response is split and cleaned before anything is
            // assigned. A response without exactly two parts throws there, leaving this object's
            // tokens unchanged.
            var terminalOutput = GetTerminalTokenResponse(hostConnectedFactory, tokenInfoWithAgencyData);
            var tokens = GetTokensFromTerminalResponse(terminalOutput);
            AssignSessionAndSecurityTokens(tokens[0], tokens[1]);
     
            // Returns Instance, not this; the two are the same object only when the method is
            // called on Instance.
            return Instance;
        }

        /// <summary>
        /// Creates a session token based on a tokenized terminal response from a host system.
        /// </summary>
        /// <param name="rawTokenFromTerminalResponse">Un-altered session token from a host terminal response</param>
        /// <returns>A token containing valid session token details</returns>
        public TokenInfo CreateSessionToken(string rawTokenFromTerminalResponse)
        {
            // Example: "ABC>/ DEF " gives security token "ABC" and session token "DEF" after
            // cleanup.
            string[] tokens = GetTokensFromTerminalResponse(rawTokenFromTerminalResponse);
            AssignSessionAndSecurityTokens(tokens[0], tokens[1]);
            return Instance;
        }

        /// <summary>
        /// Creates a session token based on a terminal tokenized session and security context token.
        /// </summary>
        /// <param name="securityContextToken">The security context token</param>
        /// <param name="sessionToken">The session token</param>
        /// <returns>A token containing valid session token details</returns>
        public TokenInfo CreateSessionToken(string securityContextToken, string sessionToken)
        {
            // No splitting or cleanup happens here, so the values are stored exactly as given.
            AssignSessionAndSecurityTokens(securityContextToken, sessionToken);
            return Instance;
        }

        /// <summary>
        /// Same checks and assignments as the agency constructor, but applied to this existing
        /// object; its tokens and creation time stay untouched, and nothing changes on failure.
        /// </summary>
        public TokenInfo CreateSessionTokenWithAgencyInfo(string agencyAccountNumber,
            string agencyCountryCode, string agencyCurrencyCode, string agencyGeographicCityCode,
            string originApplicationId, string traceId)
        {
            Verify.ArgumentIsNotNullOrEmpty(nameof(agencyAccountNumber), agencyAccountNumber);
            Verify.ArgumentIsNotNullOrEmpty(nameof(agencyCountryCode), agencyCountryCode);
            Verify.ArgumentIsNotNullOrEmpty(nameof(agencyCurrencyCode), agencyCurrencyCode);
            Verify.ArgumentIsNotNullOrEmpty(nameof(agencyGeographicCityCode), agencyGeographicCityCode);
            Verify.ArgumentIsNotNullOrEmpty("originApplicationID", originApplicationId);

            if (string.IsNullOrEmpty(traceId))
            {
                traceId = Guid.NewGuid().ToString();
            }

            string agencyAccountNumberTrimmed = TrimIataCodeFromApollo(agencyAccountNumber);
            string allAgencyValuesAreInvalid = ValidateAgencyValues(agencyAccountNumberTrimmed, agencyCountryCode,
                agencyCurrencyCode, agencyGeographicCityCode);

            if (string.IsNullOrEmpty(allAgencyValuesAreInvalid))
            {
                AgencyAccountNumber = agencyAccountNumberTrimmed;
                AgencyCountryCode = agencyCountryCode;
                AgencyCurrencyCode = agencyCurrencyCode;
                AgencyGeographicCityCode = agencyGeographicCityCode;
                OriginApplicationId = originApplicationId;
                TraceId = traceId;
            }
            else
            {
                throw new ArgumentException(allAgencyValuesAreInvalid);
            }

            return Instance;
        }

        private string[] GetTokensFromTerminalResponse(string rawTokenFromTerminalResponse)
        {
            Verify.ArgumentIsNotNullOrEmpty("rawTokenResponse", rawTokenFromTerminalResponse);
            char tokenDelimiter = TokenDelimiterInTerminal;
            // Split keeps empty pieces, so "ABC/" passes the count check with an empty session
            // token, which then goes to Verify in AssignSessionAndSecurityTokens. "A/B/C" throws
            // below.
            string[] tokens = rawTokenFromTerminalResponse.Split(tokenDelimiter);
            if (tokens.Length == 2)
            {
                tokens[0] = CleanupToken(tokens[0]);
                tokens[1] = CleanupToken(tokens[1]);
                return tokens;
            }

            throw new ArgumentException("Error has occurred, please restart Smartpoint.");
        }

        private void AssignSessionAndSecurityTokens(string securityContextToken, string sessionToken)
        {
            Verify.ArgumentIsNotNullOrEmpty(nameof(securityContextToken), securityContextToken);
            Verify.ArgumentIsNotNullOrEmpty(nameof(sessionToken), sessionToken);

            SecurityContextToken = securityContextToken;
            SessionToken = sessionToken;
            // Restarting the clock here is what makes IsValid true again after a refresh.
            _sessionTokenCreateDateTime = DateTime.Now;
        }

        /// <summary>
        /// Sends at most two commands. If any line of the first response contains "INVALID
        /// DELIMITER", the same command is sent once more, and the second response is returned
        /// whatever it contains.
        /// </summary>
        private string GetTerminalTokenResponse(CommunicationFactory hostConnectedFactory, TokenInfo tokenInfoWithAgencyData, int attemptsToCreateToken = 1)
        {
            ReadOnlyCollection<string> terminalOutput = null;
            // Falls back to the bare command when no agency object is given or its stored values
            // fail validation, so failing agency values never go into the command.
            if (tokenInfoWithAgencyData == null || tokenInfoWithAgencyData.AllAgencyValuesAreValid == false)
            {
                terminalOutput = hostConnectedFactory.SendTerminalCommand(CreateTokenTerminalCommandText);
            }
            else
            {
                terminalOutput = hostConnectedFactory.SendTerminalCommand(CreateTokenCommand(tokenInfoWithAgencyData));
            }

            if (ContainsInvalidResponse(terminalOutput) && attemptsToCreateToken < 2)
            {
                attemptsToCreateToken++;
                return GetTerminalTokenResponse(hostConnectedFactory, tokenInfoWithAgencyData, attemptsToCreateToken);
            }

            return Convert(terminalOutput);
        }

        private string CreateTokenCommand(TokenInfo tokenInfoWithAgencyData)
        {
            // Example: account "12345678", "US", "USD", "ATL" and application "X" give
            // "ZTOKENCREATETAS/12345678/US/USD/ATL/X".
            return $"{CreateTokenTerminalCommandText}/{tokenInfoWithAgencyData.AgencyAccountNumber}/{tokenInfoWithAgencyData.AgencyCountryCode}/{tokenInfoWithAgencyData.AgencyCurrencyCode}/{tokenInfoWithAgencyData.AgencyGeographicCityCode}/{tokenInfoWithAgencyData.OriginApplicationId}";
        }

        private string Convert(ReadOnlyCollection<string> strings)
        {
            StringBuilder cleanString = new StringBuilder();
            // Lines are joined with nothing between them, so the '/' split later runs on one
            // continuous string.
            foreach (string s in strings)
            {
                cleanString.Append(s);
            }

            return cleanString.ToString();
        }

        private bool ContainsInvalidResponse(IEnumerable<string> terminalResponse)
        {
            return terminalResponse.Any(response => response.Contains("INVALID DELIMITER"));
        }

        private string TrimIataCodeFromApollo(string agencyAccountNumber)
        {
            //with Apollo the IATA code is added to the front of the pseudo which causes issues when validating the account number
            if (agencyAccountNumber.Length == 9)
            {
                string expression = "[^0-9]";
                Regex rgx = new Regex(expression);
                return rgx.Replace(agencyAccountNumber, string.Empty);
            }

            return agencyAccountNumber;
        }

        private string ValidateAgencyValues(string agencyAccountNumber, string agencyCountryCode,
            string agencyCurrencyCode, string agencyGeographicCityCode)
        {
            // Each failing message is followed by " | ", except the city check's message. Example:
            // if only the account and currency checks fail, the result is "accountMsg |
            // currencyMsg | "; if only the city check fails, it is just that message. An empty
            // result means no check returned text.
            StringBuilder allAgencyValuesAreInvalid = new StringBuilder();
            const string invalidEntrySeparator = " | ";
            allAgencyValuesAreInvalid.Append(ValidationHelper.ValidateIataCode(agencyAccountNumber));
            if (allAgencyValuesAreInvalid.Length > 0)
            {
                allAgencyValuesAreInvalid.Append(invalidEntrySeparator);
            }

            string invalidSettingMessage = ValidationHelper.ValidateCountryCode(agencyCountryCode);
            if (!string.IsNullOrEmpty(invalidSettingMessage))
            {
                allAgencyValuesAreInvalid.Append(invalidSettingMessage);
                allAgencyValuesAreInvalid.Append(invalidEntrySeparator);
            }

            invalidSettingMessage = ValidationHelper.ValidateCurrencyCode(agencyCurrencyCode);
            if (!string.IsNullOrEmpty(invalidSettingMessage))
            {
                allAgencyValuesAreInvalid.Append(invalidSettingMessage);
                allAgencyValuesAreInvalid.Append(invalidEntrySeparator);
            }

            invalidSettingMessage = ValidationHelper.ValidateAirportOrCityCode(agencyGeographicCityCode);
            if (!string.IsNullOrEmpty(invalidSettingMessage))
            {
                allAgencyValuesAreInvalid.Append(invalidSettingMessage);
            }

            return allAgencyValuesAreInvalid.ToString();
        }

        private string CleanupToken(string rawToken)
        {
            //For whatever reason, there's this null string character in Apollo.
            string removedNullByteCharacter = rawToken.Replace(">", string.Empty);
            return removedNullByteCharacter.Trim();
        }
    }
}
