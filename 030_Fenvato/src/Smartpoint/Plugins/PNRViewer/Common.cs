/*
 * Formats dates, times, booking status codes and card issuer codes as display text for the PNR
 * viewer lines, and opens dialogs in an external COM component. ViewPointDialog is the one path
 * out to that component. It runs only when the current connection's communication factory is
 * exactly the expected desktop factory type. Otherwise it shows a translated message and returns
 * false. The constants are the method names and viewpoint indices that callers pass to
 * ViewPointDialog, so a caller's dialog name and first argument must match what the COM object
 * accepts.
 */
using System;
using System.Reflection;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    public static class Common
    {
        /// <summary>
        /// The string constants in this class are method names invoked by name on the COM object
        /// through ViewPointDialog's nameMethod, so they must match its members exactly, case
        /// included.
        /// </summary>
        public const string SEAT_DIALOG = "SeatMap";

        /// <summary>
        /// Viewpoint indices for the remarks dialog, used as the first argument. PNRReviewLine
        /// passes 5, the value of REVIEW_VIEWPOINT, with "RemarksDlg". There is no constant for 4
        /// in this group.
        /// </summary>
        public const int ASSOCIATED_VIEWPOINT = 0;
        public const int UNASSOCIATED_VIEWPOINT = 1;
        public const int NOTEPAD_VIEWPOINT = 2;
        public const int INVOICE_VIEWPOINT = 3;
        public const int REVIEW_VIEWPOINT = 5;
        public const string REMARKS_DIALOG = "RemarksDlg";

        /// <summary>
        /// A second index range starting again at 0, for the custom dialog. PassengerLine passes
        /// NAMES_VIEWPOINT with CUSTOM_DIALOG. The values overlap with the group above, so an index
        /// only has meaning together with its dialog name.
        /// </summary>
        public const int NAMES_VIEWPOINT = 0;
        public const int MEMBER_VIEWPOINT = 1;
        public const int PHONE_VIEWPOINT = 2;
        public const int ADDRESS_VIEWPOINT = 3;
        public const int TICKET_VIEWPOINT = 4;
        public const int FORM_VIEWPOINT = 5;
        public const int EMAIL_VIEWPOINT = 6;
        public const string CUSTOM_DIALOG = "CustDlg";

        public const string EDIT_SSR = "EditSSR";
        public const string EDIT_OSI = "EditOSI";
        
        internal static String formatedDate(DateTime date)
        {
            String ret = String.Empty;
            // DateTime.MinValue is treated as "no date" and yields an empty string. For example, 7
            // January at any time gives "07JAN", with the month name fixed to en-US whatever the
            // machine culture is.
            if (date > DateTime.MinValue)
            {
                ret = System.Convert.ToString(date.Day).PadLeft(2, '0')
                    + date.ToString("MMM", new System.Globalization.CultureInfo("en-US")).ToUpper();
            }
            return ret;
        }

        internal static String formatedDay(DateTime date)
        {
            // The en-US "ddd" format gives three letters, so the substring keeps two. Monday gives
            // "MON" and then "MO".
            return date.ToString("ddd", new System.Globalization.CultureInfo("en-US")).ToUpper().Substring(0, 2);
        }

        internal static String getStatusCode(String statusCode)
        {
            String shortstatus = "";
            // Unknown codes, and null, match no case and return an empty string.
            switch (statusCode)
            {
                case "FS": shortstatus = "Sold on free sales basis";                 break;
                case "HS": shortstatus = "Have sold - inventory adjusted";           break;
                case "IN": shortstatus = "If not holding, need";                     break;
                case "IS": shortstatus = "If not holding, sell";                     break;
                case "IX": shortstatus = "If holding, cancel";                       break;
                case "LL": shortstatus = "Waitlist request";                         break;
                case "NA": shortstatus = "Need specified segment or the alternate";  break;
                case "NN": shortstatus = "Need request";                             break;
                case "OX": shortstatus = "Cancel if following requested segment is available"; break;
                case "RR": shortstatus = "Reconfirming";                             break;
                case "XK": shortstatus = "Cancel without generating message";        break;
                case "XX": shortstatus = "Cancel confirmed/requested SSR, seat date etc."; break;
                case "SS": shortstatus = "Sell (sold within this transaction)";      break;
                case "HX": shortstatus = "Have cancelled (by airline)";              break;
                case "KK": shortstatus = "Confirming booking";                       break;
                case "KL": shortstatus = "Confirming from waitlist";                 break;
                case "NO": shortstatus = "No action taken (no inventory held)";      break;
                case "TK": shortstatus = "Holds confirmed - advise client of new timings"; break;
                case "TL": shortstatus = "Waitlisted - advise client of new timings"; break;
                case "UC": shortstatus = "Unable - vendor cannot supply service";    break;
                case "US": shortstatus = "Unable to sell - vendor cannot accept request, have waitlisted"; break;
                case "UU": shortstatus = "Unable - vendor cannot confirm, have waitlisted"; break;
                case "AK": shortstatus = "Confirmed outside Elsavan system - no message sent when cancelled"; break;
                case "AL": shortstatus = "Waitlisted outside Elsavan system - no message sent when cancelled";  break;
                case "BK": shortstatus = "Booked outside Elsavan system - messages still sent and received"; break;
                case "BL": shortstatus = "Waitlisted outside Elsavan system - messages still sent and received"; break;
                case "BN": shortstatus = "Requested outside Elsavan system - messages still sent and received"; break;
                case "HK": shortstatus = "Holds confirmed";                          break;
                case "HL": shortstatus = "Holds waitlisted";                         break;
                case "HN": shortstatus = "Have requested";                           break;
                case "PN": shortstatus = "Pending need - awaiting confirmation";     break;
            }
            return shortstatus;
        }

        internal static String getCreditsCardsCode(CreditCardIssuer cardType)
        {
            String sCardCode = "";
            // Unknown, and any issuer value not listed, leave the result as an empty string.
            switch (cardType)
            {
                case CreditCardIssuer.AmericanExpress: sCardCode = "AX"; break;
                case CreditCardIssuer.AirPlus: sCardCode = "TP"; break;
                case CreditCardIssuer.DinersClub: sCardCode = "DC"; break;
                case CreditCardIssuer.Discover: sCardCode = "DS"; break;
                case CreditCardIssuer.Jcb: sCardCode = "JC"; break;
                case CreditCardIssuer.MasterCard: sCardCode = "MC"; break;
                case CreditCardIssuer.MasterCardAccessEuroCard: sCardCode = "CA"; break;
                case CreditCardIssuer.VisaCard: sCardCode = "VI"; break;
                case CreditCardIssuer.Unknown: sCardCode = ""; break;
            }
            return sCardCode;
        }

        internal static String formatedBDay(DateTime? birthDay)
        {
            // The caller must pass a value, because .Value on a null DateTime? throws
            // InvalidOperationException. For example, 5 March 1985 gives "05" + "MAR" + "85" =
            // "05MAR85". The year keeps everything after its first two digits.
            return birthDay.Value.Day.ToString().PadLeft(2, '0')
                   + birthDay.Value.ToString("MMM", new System.Globalization.CultureInfo("en-US")).ToUpper()
                   + birthDay.Value.Year.ToString().Substring(2);
        }

        internal static String formatedTime(DateTime date)
        {
            // Uses a 24-hour clock with no separator. For example, 9:05 gives "0905" and 21:30
            // gives "2130".
            return date.Hour.ToString().PadLeft(2, '0') + date.Minute.ToString().PadLeft(2, '0');
        }

        internal static String RemoveSpaces(String sline)
        {
            String sret = "";

            // \s+ matches tabs and line breaks as well as spaces, so every kind of whitespace is
            // removed. A null input makes Regex.Replace throw ArgumentNullException.
            sret = System.Text.RegularExpressions.Regex.Replace(sline, @"\s+", "");

            return sret;
        }

        /// <summary>
        /// nameMethod is invoked by name on the COM object, and args is forwarded as its argument
        /// list. The return value must unbox to bool, or the cast throws. The known desktop
        /// exceptions are logged at verbose level and rethrown. Any other exception is logged as an
        /// error and rethrown.
        /// </summary>
        public static bool ViewPointDialog(string nameMethod, object[] args)
        {
            try
            {
                object retVal;

                // An exact type match, so a subclass of ElsavanDesktopFactory takes the else
                // branch.
                if (App.UIHelper.CurrentTEControl.Connection.CommunicationFactory.GetType().Equals(typeof(ElsavanDesktopFactory))) //ELSAVAN DESKTOP
                {
                    // A ProgID that is not registered makes GetTypeFromProgID return null.
                    // CreateInstance then throws, and the general catch below logs and rethrows
                    // that exception.
                    Type type = Type.GetTypeFromProgID("Viewpoint.ViewpointSrv");
                    object viewpoint = Activator.CreateInstance(type);

                    // Retrieve Pnr before call viewpoint
                    type.InvokeMember("RetrieveCurrentPNR", BindingFlags.InvokeMethod, null, viewpoint, null);

                    // Show a specific Viewpoint Dialog.
                    retVal = type.InvokeMember(nameMethod, BindingFlags.InvokeMethod, null, viewpoint, args);
                    // A COM method that returns something other than a boolean makes this cast
                    // throw InvalidCastException, which reaches the general catch.
                    return (bool)retVal;
                }
                else
                {
                    // This branch does not invoke the COM object, and it returns false. Callers
                    // such as PNRReviewLine then skip re-rendering.
                    String sMessage = TranslationManager.Instance.Translate("ELSAVANDESKTOP_MESSAGE").ToString();

                    App.UIHelper.ShowMessageDialog(sMessage);

                    return false;
                }
            }
            catch (TravelData.DesktopUserNotSignedOnException)
            {
                // Each desktop exception type gets its own verbose log line and is rethrown
                // unchanged, so callers can still tell the types apart.
                Helpers.Tracing.LogVerbose("User not sign-on on [ Fenvato.Quavanor.Plugins.PNRViewer.Common ] executing ViewPointDialog method");
                throw;
            }
            catch (TravelData.DesktopGeneralException)
            {
                Helpers.Tracing.LogVerbose("DesktopGeneralException on [ Fenvato.Quavanor.Plugins.PNRViewer.Common ] executing ViewPointDialog method");
                throw;
            }
            catch (TravelData.DesktopKeyboardLockedException)
            {
                Helpers.Tracing.LogVerbose("DesktopKeyboardLockedException on [ Fenvato.Quavanor.Plugins.PNRViewer.Common ] executing ViewPointDialog method");
                throw;
            }
            catch (TravelData.DesktopInvalidXmlOrVersionException)
            {
                Helpers.Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [ Fenvato.Quavanor.Plugins.PNRViewer.Common ] executing ViewPointDialog method");
                throw;
            }
            catch (TravelData.DesktopResponseNullException)
            {
                Helpers.Tracing.LogVerbose("DesktopResponseNullException on [ Fenvato.Quavanor.Plugins.PNRViewer.Common ] executing ViewPointDialog method");
                throw;
            }
            catch (Exception exception)
            {
                // Exceptions that are not desktop exceptions are logged at error level rather than
                // verbose before being rethrown.
                Helpers.Tracing.LogError(exception, exception.ToString());
                throw exception;
            }
        }
    }
}
