using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using Fenvato.Logging;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.APISManager.Models;
using Fenvato.Smartpoint.Plugins.APISManager.Properties;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.Plugins.APISManager.Helpers
{
    public static class TerminalHelper
    {
        /// <summary>
        /// Removes all manual entries of SSRs from the Booking file
        /// </summary>
        public static void RemoveManualSSRs(BookingFile currentBookingFile)
        {
            // Get all DOCS/DOCA/DOCO-Manual entries from current BookingFile
            List<BookingFileManualSsr> manualSsrs = currentBookingFile.ManualSsrs
                .Where(delegate (BookingFileManualSsr s)
                {
                    // Only DOCS, DOCA and DOCO manual entries are taken; other manual SSR codes
                    // stay in the booking file.
                    return s.Code == "DOCS" ||
                        s.Code == "DOCA" ||
                        s.Code == "DOCO";
                }).ToList();

            // Get ProgrammaticSsrs manualSsrs
            int programmaticSsrsCount = currentBookingFile.ProgrammaticSsrs.Count;

            // Get manualSsrs other supplementary information from booking file (saved in a field of booking file)
            int otherSupplementaryInformationRemarksCount = currentBookingFile.OtherSupplementaryInformationRemarks.Count;

            TEControl currentTEControl = UIHelper.Instance.CurrentTEControl;
            // The cast assumes the connection's factory is a ElsavanFactory and throws
            // InvalidCastException otherwise, even when no manual SSRs exist, because it runs
            // before the count check.
            ElsavanFactory currentFactory = (ElsavanFactory)currentTEControl.Connection.CommunicationFactory;

            // Verify if should exist any DOCS/DOCA/DOCO entry to remove from the Booking File
            if (manualSsrs.Count >= 1)
            {
                // Ask for confirmation
                MessageBoxResult result = UIHelper.Instance.ShowMessageBox(Resources.MESSAGE_REMOVE_EXISTING_SSRS, NonLocalizableResources.SMARTPOINT_CAPTION, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                // The default button is No, so dismissing the question leaves every entry in place
                // and skips the refresh.
                if (result == MessageBoxResult.Yes)
                {
                    // Process 'Autoflush' SSRs deletions (Delete with descending order to avoid shifting numbers)
                    manualSsrs.OrderByDescending(delegate (BookingFileManualSsr x)
                    {
                        // Deleting from the highest number down keeps the numbers of the entries
                        // not yet deleted unchanged after each deletion.
                        return x.Number;
                    }).ToList().ForEach(delegate (BookingFileManualSsr currentDeletion)
                    {
                        // If the Current Gds is Elsavan, uses the method for delete the SSRs in Elsavan
                        if (currentTEControl.CurrentGds == "1G")
                        {
                            // On Elsavan the deletion number is rebased: the programmatic SSR
                            // count is subtracted and the OSI remark count added, e.g. manual SSR
                            // 7 with 3 programmatic SSRs and 2 OSI remarks sends "SI.6@". Each
                            // deletion is sent separately and its terminal response is not
                            // checked.
                            SendTerminalCommand("SI." + Convert.ToString(currentDeletion.Number - programmaticSsrsCount + otherSupplementaryInformationRemarksCount) + "@", currentFactory);
                        }
                        else // Use the method for delete the SSRs in APOLLO/WORLDSPAN, etc
                        {
                            SendTerminalCommand(String.Format("C:{0}¤:3", currentDeletion.Number), currentFactory);
                        }
                    });
                    // Refresh the booking file
                    RefreshBookingFile();
                }
            }
        }

        /// <summary>
        /// Sends the cryptic entries to the current Booking file
        /// </summary>
        /// <param name="passengersCollection">passengers collection</param>
        public static void SaveBookingFile(IEnumerable<PaxModel> passengersCollection)
        {
            TEControl currentTEControl = UIHelper.Instance.CurrentTEControl;
            CommunicationFactory currentFactory = currentTEControl.Connection.CommunicationFactory;

            // Validate if there is any enabled SSR on the list
            if (passengersCollection.Any(x => x.GetEnabledSSR().Any()))
            {

                // Go through every passenger to process the enabled SSR
                if (passengersCollection.Any(passenger => !SendSSREntries(passenger, currentFactory)))
                {
                    // Any() stops at the first passenger whose entries fail, so later passengers
                    // are not sent, and the booking is neither refreshed nor is the window closed,
                    // leaving the user on the form after the error message.
                    return;
                }
                // Refresh the booking file
                RefreshBookingFile();

                // Close window
                ApplicationCommands.Close.Execute(null, null);
            }
            else
            {
                // Shown when no passenger has an enabled SSR; nothing is sent and the window stays
                // open.
                UIHelper.Instance.ShowMessageBox(Resources.MESSAGE_NO_SSRS_SELECTED, NonLocalizableResources.SMARTPOINT_CAPTION, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
            }
        }

        /// <summary>
        /// Send an SSR entry to the booking file
        /// </summary>
        /// <param name="enabledSSR">SSR to create</param>
        /// <param name="passenger">Passenger who owns the SSR</param>
        /// <param name="currentFactory">current factory</param>
        /// <returns></returns>
        public static bool SendTerminalEntry(BaseSSRModel enabledSSR, PaxModel passenger, CommunicationFactory currentFactory)
        {
            //generate the SSR commnad to send
            string entry = enabledSSR.GetCrypticCommand(passenger.PassengerNumber);
            // An SSR that yields no command counts as a failure, which in SaveBookingFile stops
            // processing just as a rejected entry does.
            if (!string.IsNullOrEmpty(entry))
            {
                //send the entry
                ReadOnlyCollection<string> result = currentFactory.SendTerminalCommand(entry);

                //Validate that if an error is present the SSR was not sent to the booking file
                if (!result.First().Trim().Equals("*"))
                {
                    // The message shows the upper-cased entry and the first line of the host
                    // response so the user can see why the host refused it.
                    UIHelper.Instance.ShowMessageBox(
                        Environment.NewLine +
                        Resources.MESSAGE_UNABLE_TO_PROCESS_SSR + Environment.NewLine + "Entry: " + entry.ToUpperInvariant() +
                        Environment.NewLine + Environment.NewLine +
                        "Result: " + result.First(), NonLocalizableResources.SMARTPOINT_CAPTION, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                    // Returning false makes All() in SendSSREntries stop, so the rest of this
                    // passenger's SSRs are not sent.
                    return false;
                }
                else
                {
                    //Send Analytics Data for successful SSR cryptic entries
                    string ssrAnalyticsData = GetAnalyticsDataForSsr(passenger, enabledSSR?.XmlName);
                    // Analytics are recorded only after the host answered "*"; SSR kinds without a
                    // mapping give an empty string and are not logged.
                    if (!String.IsNullOrWhiteSpace(ssrAnalyticsData))
                    {
                        SaveSsrAnalyticsData(ssrAnalyticsData);
                    }
                }
                // Success is decided by the host response alone; analytics logging does not affect
                // the result.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Refreshes the booking file
        /// </summary>
        public static void RefreshBookingFile()
        {
            // A refresh failure is only logged, so entries already sent stay in place and the
            // caller still goes on, for example closing the window.
            try
            {
                // Refresh Booking file
                CoreHelper.Instance.InvokePluginCommand("REFRESHBOOKINGFILE", new Dictionary<string, Object>(), null);
            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, Resources.MESSAGE_ERROR_REFRESHING);
            }
        }

        /// <summary>
        /// Sends the terminal command to ElsavanFactory
        /// </summary>
        /// <param name="entry">Terminal entry</param>
        /// <param name="currentFactory">Current Factory (Elsavan)</param>
        private static void SendTerminalCommand(string entry, ElsavanFactory currentFactory)
        {
            // The response is discarded, so a rejected deletion is not reported to the user.
            ReadOnlyCollection<string> terminalCommandResult = ((CommunicationFactory)currentFactory).SendTerminalCommand(entry);
        }

        /// <summary>
        /// Sends the SSR entries to the booking file
        /// </summary>
        /// <param name="passenger">Passenger information</param>
        /// <param name="currentFactory">Current factory</param>
        /// <returns></returns>
        private static bool SendSSREntries(PaxModel passenger, CommunicationFactory currentFactory)
        {
            //Make sure all entries go through
            return passenger.GetEnabledSSR().All(enabledSSR => SendTerminalEntry(enabledSSR, passenger, currentFactory));
        }
        
        /// <summary>
		/// Gets the Analytics data for given SSR.
		/// </summary>
		/// <param name="passenger">The passenger for which SSR is sent.</param>
		/// <param name="ssrMappingSource">The SSR mapping source.</param>
		/// <returns></returns>
		internal static string GetAnalyticsDataForSsr(PaxModel passenger, string ssrMappingSource)
        {
            // The key is the SSR's XmlName; a null name or an unlisted one falls to the default
            // and yields no analytics.
            switch (ssrMappingSource)
            {
                case "SSRDOCS_TSA":
                    return GetSsrSourceSecureFlight(passenger);
                case "SSRDOCS_PRIMARY":
                    return GetSsrSourcePrimaryDoc(passenger);
                case "SSRDOCO_VISA":
                    return GetSsrSourceOtherTravelInfo(passenger);
                case "SSRDOCO_REDRESS":
                    return GetSsrSourceRedressInfo(passenger);
                case "SSRDOCA_DESTINATION":
                    return GetSsrSourceDestinationAddress(passenger);
                case "SSRDOCA_HOME":
                    return GetSsrSourceHomeAddress(passenger);
                default:
                    return String.Empty;
            }
        }

        internal static string GetSsrSourceHomeAddress(PaxModel passenger)
        {
            // Each source getter returns its label only when the matching SSR block is enabled; a
            // null passenger or a null block gives an empty string instead of throwing.
            if (passenger?.DocaHomeAddress?.IsEnabled == true)
            {
                return NonLocalizableResources.ANALYTICS_SSR_SOURCE_HOME_ADDRESS;
            }
            return String.Empty;
        }

        internal static string GetSsrSourceDestinationAddress(PaxModel passenger)
        {
            if (passenger?.DocaDestinationAddress?.IsEnabled == true)
            {
                return NonLocalizableResources.ANALYTICS_SSR_SOURCE_DESTINATION_ADDRESS;
            }
            return String.Empty;
        }

        internal static string GetSsrSourceRedressInfo(PaxModel passenger)
        {
            if (passenger?.DocoRedress?.IsEnabled == true)
            {
                return NonLocalizableResources.ANALYTICS_SSR_SOURCE_REDRESS_INFO;
            }
            return String.Empty;
        }

        internal static string GetSsrSourceOtherTravelInfo(PaxModel passenger)
        {
            if (passenger?.DocoVisa?.IsEnabled == true)
            {
                return NonLocalizableResources.ANALYTICS_SSR_SOURCE_OTHER_TRAVEL_INFO;
            }
            return String.Empty;
        }

        internal static string GetSsrSourcePrimaryDoc(PaxModel passenger)
        {
            if (passenger?.DocsPrimary?.IsEnabled == true)
            {
                return NonLocalizableResources.ANALYTICS_SSR_SOURCE_PRIMARY_DOC;
            }
            return String.Empty;
        }

        internal static string GetSsrSourceSecureFlight(PaxModel passenger)
        {
            if (passenger?.DocsTsaVisa?.IsEnabled == true)
            {
                return NonLocalizableResources.ANALYTICS_SSR_SOURCE_SECURE_FLIGHT;
            }
            return String.Empty;
        }

        /// <summary>
        /// Saves analytics data for a custom event in CreateSSR log for given ssrSource.
        /// </summary>
        /// <param name="ssrSource">Source from which a SSR is created.</param>
        internal static void SaveSsrAnalyticsData(string ssrSource)
        {
            // The same resource serves as both the event name and its log category.
            TraceCustomEvent traceCustomEvent = new TraceCustomEvent(
                NonLocalizableResources.ANALYTICS_CREATE_SSR,
                TraceCustomEvent.EventType.Trace,
                NonLocalizableResources.ANALYTICS_CREATE_SSR);

            traceCustomEvent.AddProperty(NonLocalizableResources.ANALYTICS_CREATE_SSR_SOURCE, ssrSource);
            // Every event carries the fixed APIS Manager activity and action pair next to the
            // source, so events can be grouped by plugin.
            traceCustomEvent.AddProperty(NonLocalizableResources.ANALYTICS_APIS_MANAGER_SSR_ACTIVITY, NonLocalizableResources.ANALYTICS_APIS_MANAGER_SSR_ACTION);
            traceCustomEvent.Execute();
        }
    }
}
