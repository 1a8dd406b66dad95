/*
 * Builds the parameter dictionary for a rail booking assistant call: carrier, provider, service,
 * request type and content type, then authorization and context-sharing tokens, PCC, GDS type and
 * a culture. One overload first gets the carrier code and provider from a booking file and segment
 * through RailHelper, then hands off to the other overload. The token info is refreshed before the
 * context and session tokens are read. The culture comes from the configured language setting, or
 * from the machine's installed UI culture when that setting is empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.SharedServices;

namespace Fenvato.TravelData.ContentBroker.Helpers
{
    public class BookingAssistantHelper
    {
        /// <summary>
        /// Resolves the vendor code and provider for the given segment, then delegates, so both
        /// overloads return the same set of keys.
        /// </summary>
        public Dictionary<string, object> GetBookingAssistantParameters(
            string contentType,
            BookingFile bookingFile,
            OtherSegment segment,
            CommunicationFactory factory,
            string service,
            string bookRequestAction)
        {
            string carrierCode = RailHelper.Instance.GetRailVendorCode(bookingFile, segment);
            string segmentProvider = RailHelper.Instance.GetRailProvider(bookingFile, segment);
            return this.GetBookingAssistantParameters(contentType, carrierCode, segmentProvider, factory, service, bookRequestAction);
        }

        /// <summary>
        /// Each key is added once, since Dictionary.Add throws on a duplicate key. A blank or
        /// whitespace-only provider becomes "RCH". The forced token refresh runs before TokenInfo
        /// is read; swapping those steps would read the tokens as they were before the refresh. The
        /// PCC is left-padded with zeros to four characters, so "7AB" becomes "07AB".
        /// </summary>
        public Dictionary<string, object> GetBookingAssistantParameters(
            string contentType,
            string carrierCode,
            string segmentProvider,
            CommunicationFactory factory,
            string service,
            string bookRequestAction)
        {

            // start data
            var parameters = new Dictionary<string, object>
            {
                { "Carrier", carrierCode },
                { "Provider", string.IsNullOrWhiteSpace(segmentProvider) ? "RCH" : segmentProvider },
                { "Service", service },
                { "BookRequestType", bookRequestAction },
                { "ContentType", contentType }
            };

            // Renovar Token.
            ShoppingHelper.RefreshTokenInfo(factory as Fenvato.TravelData.Factory.ElsavanFactory, forceTokenRefresh: true);

            // headers

            // Authentication
            parameters.Add("AuthorizationToken", TenantHelper.Instance.RetrieveNonHostContentRailActivationToken());

            // Context
            parameters.Add("ContextSharingToken", TokenInfo.Instance.SecurityContextToken);

            // Session
            parameters.Add("ContextSharingSessionId", TokenInfo.Instance.SessionToken);

            // GDS
            parameters.Add("PCC", Fenvato.Smartpoint.Helpers.UI.UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc.PadLeft(4, '0'));
            parameters.Add("GDS", Fenvato.Smartpoint.Helpers.UI.UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.TypeString);
            // Stored as a CultureInfo object, not as a culture name string.
            parameters.Add("Language", this.GetCultureInfo());

            return parameters;
        }

        /// <summary>
        /// Uses the Language setting when it is set, otherwise the installed UI culture. Both paths
        /// end by building a CultureInfo from a name, which throws CultureNotFoundException for an
        /// unknown name.
        /// </summary>
        private CultureInfo GetCultureInfo()
        {
            string LanguageCode = string.Empty;
            if (!String.IsNullOrEmpty(Smartpoint.Properties.Settings.Default.Language))
            {
                var currentCulture = new CultureInfo(Smartpoint.Properties.Settings.Default.Language);

                LanguageCode = currentCulture?.TextInfo?.CultureName ?? Smartpoint.Properties.Settings.Default.Language;
            }
            else
            {
                LanguageCode = CultureInfo.InstalledUICulture.TextInfo.CultureName;
            }

            return new CultureInfo(LanguageCode);
        }
    }
}
