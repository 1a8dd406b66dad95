/*
 * Static helpers connect the queue-count plugin to the host terminal. They read queue lists
 * through the terminal connection's communication factory, match them to up to three configured
 * PCC and queue pairs, and run queue sign-in, navigation, removal and sign-out. The static
 * QueueList is shared state: LoadQueueCountScreen fills it from the current PCC, and the
 * settings-only LoadQueues overload (reached through LoadDataQueues) and GetQueueItem read it
 * later, so they depend on it being loaded first. Queue actions finish by asking the host to
 * reload the booking file through LoadPnr or RefreshPnr. A successful sign-in swaps the count
 * control for work buttons through SwitchControls.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Fenvato.Smartpoint;
using static Fenvato.Smartpoint.App;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Search;

namespace Fenvato.Plugins.QueueCount
{
    /// <summary>
    /// Holds no instance state; every member is static, so the queue list below is shared by every
    /// caller.
    /// </summary>
    internal class Helper
    {
        /// <summary>
        /// Set by LoadQueueCountScreen with the queues of the signed-on PCC. The first LoadQueues
        /// overload and GetQueueItem read it, and it stays null until something assigns it.
        /// </summary>
        internal static ReadOnlyCollection<QueueItem> QueueList { get; set; }

        /// <summary>
        /// Returns a new Settings object on each call. LoadDataQueues reads its ConnectionSettings
        /// map and allows that map to be null.
        /// </summary>
        internal static Settings GetUserSettings()
        {
            return new Settings();
        }

        /// <summary>
        /// Fills the three slots only from the already loaded QueueList, with no host call. A slot
        /// with no matching queue comes back null.
        /// </summary>
        internal static void LoadQueues(ConnectionSetting optionSettings, out QueueItem queueItem1, out QueueItem queueItem2, out QueueItem queueItem3)
        {
            queueItem1 = null;
            queueItem2 = null;
            queueItem3 = null;

            // QueueList must already be set; if it is null, this foreach throws
            // NullReferenceException.
            foreach (QueueItem queue in QueueList)
            {
                // Because of the else-if chain, one queue fills at most one slot, and slot 1 is
                // tested first. When several queues match the same slot, the last one in QueueList
                // wins. Numbers are compared as strings, so a configured "05" does not match queue
                // 5, whose ToString is "5".
                if (queue.Number.ToString() == optionSettings.Queue1 && IsTheSamePcc(queue.Pcc, optionSettings.PCC1))
                {
                    queueItem1 = queue;
                }
                else if (queue.Number.ToString() == optionSettings.Queue2 && IsTheSamePcc(queue.Pcc, optionSettings.PCC2))
                {
                    queueItem2 = queue;
                }
                else if (queue.Number.ToString() == optionSettings.Queue3 && IsTheSamePcc(queue.Pcc, optionSettings.PCC3))
                {
                    queueItem3 = queue;
                }
            }
        }

        /// <summary>
        /// Asks the host for the configured queues and fills the three slots from the reply. A host
        /// error is returned in error instead of being thrown; error is empty on success.
        /// </summary>
        internal static void LoadQueues(ElsavanFactory hostFactory, ConnectionSetting optionSettings, out QueueItem queueItem1, out QueueItem queueItem2, out QueueItem queueItem3, out string error)
        {
            error = string.Empty;
            queueItem1 = null;
            queueItem2 = null;
            queueItem3 = null;

            List<QueueSearchItem> queues = new List<QueueSearchItem>();

            // Only slots with a PCC are searched. A slot with an empty PCC is never sent, so its
            // out item stays null.
            if (!string.IsNullOrEmpty(optionSettings.PCC1))
            {
                QueueSearchItem queue1 = new QueueSearchItem(optionSettings.PCC1, optionSettings.Queue1);
                queues.Add(queue1);
            }

            if (!string.IsNullOrEmpty(optionSettings.PCC2))
            {
                QueueSearchItem queue2 = new QueueSearchItem(optionSettings.PCC2, optionSettings.Queue2);
                queues.Add(queue2);
            }

            if (!string.IsNullOrEmpty(optionSettings.PCC3))
            {
                QueueSearchItem queue3 = new QueueSearchItem(optionSettings.PCC3, optionSettings.Queue3);
                queues.Add(queue3);
            }

            // One host call covers all the configured slots together.
            QueueListResponse queuesResponse = hostFactory.ListQueues(queues);
            if (string.IsNullOrEmpty(queuesResponse.ErrorMessage))
            {
                // Each returned queue is tested against all three slots independently. One queue
                // can therefore fill several slots when their PCC and number coincide, and a later
                // match overwrites an earlier one for the same slot.
                foreach (QueueItem queue in queuesResponse.Items)
                {
                    if (IsTheSamePcc(queue.Pcc, optionSettings.PCC1))
                    {
                        string queueOption = queue.Number.ToString();
                        if (queueOption == optionSettings.Queue1)
                        {
                            queueItem1 = queue;
                        }
                    }

                    if (IsTheSamePcc(queue.Pcc, optionSettings.PCC2))
                    {
                        string queueOption = queue.Number.ToString();
                        if (queueOption == optionSettings.Queue2)
                        {
                            queueItem2 = queue;
                        }
                    }

                    if (IsTheSamePcc(queue.Pcc, optionSettings.PCC3))
                    {
                        if (queue.Number.ToString() == optionSettings.Queue3)
                        {
                            queueItem3 = queue;
                        }
                    }
                }
            }
            else
            {
                // On a reported error all three items stay null and the message is passed back for
                // the caller to show.
                error = queuesResponse.ErrorMessage;
            }
        }

        internal static void LoadQueueCountScreen(Fenvato.Smartpoint.Controls.TEControl terminal)
        {
            // The Desktop exceptions are logged and rethrown to the caller. Anything else,
            // including a failed cast of the factory to ElsavanFactory, is only shown in the
            // terminal. The specific catches must stay above the general one. The later queue
            // actions follow the same pattern.
            try
            {
                ElsavanFactory hostFactory = (ElsavanFactory)terminal.Connection.CommunicationFactory;
                
                // Lists only the signed-on PCC's queues and replaces the shared QueueList with
                // them before the screen is built. Later GetQueueItem lookups and the
                // settings-only LoadQueues overload then see this PCC's queues.
                QueueListResponse queuesResponse = hostFactory.ListQueues(hostFactory.GetCurrentPcc());
                QueueList = queuesResponse.Items;
                QueueCountScreen queueCountScreen = new QueueCountScreen(QueueList);
                UIHelper.SetTerminalContent(terminal, queueCountScreen, true);
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not signed-on in Fenvato.Plugins.QueueCount.Helper in LoadQueueCountScreen method.");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on Fenvato.Plugins.QueueCount.Helper in LoadQueueCountScreen method.");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on Fenvato.Plugins.QueueCount.Helper in LoadQueueCountScreen method.");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on Fenvato.Plugins.QueueCount.Helper executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on Fenvato.Plugins.QueueCount.Helper executing ***** method");
                throw;
            }
            catch (Exception exc)
            {
                UIHelper.ShowMessageInTerminal(exc.Message, UIHelper.CurrentTEControl);
            }
        }

        /// <summary>
        /// Delegates with an empty category code; the next overload then adds null categories.
        /// </summary>
        internal static QueueListScreen GetQueueListScreen(int queueNumber, string pcc, SmartParagraph previousScreen, bool showFooterLinks)
        {
            return GetQueueListScreen(queueNumber, pcc, string.Empty, previousScreen, showFooterLinks);
        }

        internal static QueueListScreen GetQueueListScreen(int queueNumber, string pcc, string queueCategoryCode, SmartParagraph previousScreen, bool showFooterLinks)
        {
            return GetQueueListScreen(queueNumber, pcc, queueCategoryCode, previousScreen, showFooterLinks, null);
        }

        /// <summary>
        /// Lists the booking files on the given queue and PCC, takes the queue name from QueueList,
        /// and builds the list screen. It returns an empty QueueListScreen on
        /// InvalidOperationException and null on any other exception that is not rethrown, so
        /// callers get two different failure results.
        /// </summary>
        internal static QueueListScreen GetQueueListScreen(int queueNumber, string pcc, string queueCategoryCode, SmartParagraph previousScreen, bool showFooterLinks, ReadOnlyCollection<QueueCategory> categories)
        {
            QueueListScreen screen = null;

            try
            {
                ElsavanFactory hostFactory = (ElsavanFactory)UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                
                // The out value is discarded, so the screen holds only what this single call
                // returns.
                ReadOnlyCollection<QueueBookingFile> queueBookingFileList = hostFactory.ListBookingFilesOnQueue(pcc, queueNumber, queueCategoryCode, 0, out bool areMoreBookingFiles);
                // The name falls back to an empty string when QueueList has no queue with this
                // number or has not been loaded.
                QueueItem queueItem = GetQueueItem(queueNumber);
                string queueName = string.Empty;
                if (queueItem != null)
                {
                    queueName = queueItem.Name;
                }

                screen = new QueueListScreen(queueBookingFileList, queueNumber, queueName, queueCategoryCode, pcc, previousScreen, showFooterLinks, categories);

                return screen;
            }
            catch (InvalidOperationException)
            {
                // Any InvalidOperationException thrown in the try, including one from the listing
                // call, gives a blank screen, and no message is shown in the terminal.
                screen = new QueueListScreen();
                return screen;
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not signed-on in Fenvato.Plugins.QueueCount.Helper in GetQueueListScreen method.");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on Fenvato.Plugins.QueueCount.Helper in GetQueueListScreen method.");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on Fenvato.Plugins.QueueCount.Helper in GetQueueListScreen method.");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on Fenvato.Plugins.QueueCount.Helper executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on Fenvato.Plugins.QueueCount.Helper executing ***** method");
                throw;
            }
            catch (Exception exc)
            {
                UIHelper.ShowMessageInTerminal(exc.Message, UIHelper.CurrentTEControl);
                // After the message, null is returned, not a blank screen.
                return null;
            }
        }

        /// <summary>
        /// Needs no ElsavanFactory cast, because GetCurrentPcc is available on the base
        /// CommunicationFactory.
        /// </summary>
        internal static string GetCurrentPCCName()
        {
            try
            {
                CommunicationFactory hostFactory = UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                return hostFactory.GetCurrentPcc();
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not signed-on in Fenvato.Plugins.QueueCount.Helper in GetCurrentPCCName method.");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on Fenvato.Plugins.QueueCount.Helper in GetCurrentPCCName method.");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on Fenvato.Plugins.QueueCount.Helper in GetCurrentPCCName method.");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on Fenvato.Plugins.QueueCount.Helper executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on Fenvato.Plugins.QueueCount.Helper executing ***** method");
                throw;
            }
            catch (Exception exc)
            {
                UIHelper.ShowMessageInTerminal(exc.Message, UIHelper.CurrentTEControl);
            }

            // Reached only after a handled exception, so an empty string means no PCC name was
            // read.
            return string.Empty;
        }

        /// <summary>
        /// Lists the booking files on a queue of the current PCC with no category code. It returns
        /// null if an exception is handled here.
        /// </summary>
        internal static ReadOnlyCollection<QueueBookingFile> GetQueueBookingFiles(int queueNumber)
        {
            try
            {
                ElsavanFactory hostFactory = (ElsavanFactory)UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                
                // The out value is discarded, so only this one call's result is returned.
                ReadOnlyCollection<QueueBookingFile> queueBookingFileList = hostFactory.ListBookingFilesOnQueue(hostFactory.GetCurrentPcc(), queueNumber, string.Empty, 0, out bool areMoreBookingFiles);

                return queueBookingFileList;
            }
            catch (DesktopUserNotSignedOnException)
            {
                // Written through System.Diagnostics.Trace instead of Tracing.LogVerbose, so this
                // entry goes to the standard trace listeners.
                Trace.Write("User not signed-on in Fenvato.Plugins.QueueCount.Helper in GetQueueBookingFiles method.");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on Fenvato.Plugins.QueueCount.Helper in GetQueueBookingFiles method.");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on Fenvato.Plugins.QueueCount.Helper in GetQueueBookingFiles method.");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on Fenvato.Plugins.QueueCount.Helper executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on Fenvato.Plugins.QueueCount.Helper executing ***** method");
                throw;
            }
            catch (Exception exc)
            {
                UIHelper.ShowMessageInTerminal(exc.Message, UIHelper.CurrentTEControl);
                return null;
            }
        }

        /// <summary>
        /// Ends the queue session on the host, then has the host reload the booking file view.
        /// </summary>
        internal static void SignOutQueue()
        {
            try
            {
                ElsavanFactory hostFactory = (ElsavanFactory)UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                
                hostFactory.QueueSignOut();
                BookingFile bookingFile = null;
                // LoadPnr gets null, so REFRESHPNR is invoked with a null BOOKINGFILE value.
                LoadPnr(bookingFile);
            }
            catch (DesktopUserNotSignedOnException)
            {
                Trace.Write("User not signed-on in Fenvato.Plugins.QueueCount.Helper in SignOutQueue method.");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on Fenvato.Plugins.QueueCount.Helper in SignOutQueue method.");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on Fenvato.Plugins.QueueCount.Helper in SignOutQueue method.");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on Fenvato.Plugins.QueueCount.Helper executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on Fenvato.Plugins.QueueCount.Helper executing ***** method");
                throw;
            }
            catch (Exception exc)
            {
                UIHelper.ShowMessageInTerminal(exc.Message, UIHelper.CurrentTEControl);
            }
        }

        /// <summary>
        /// Signs in to a queue and, when it returns a booking file, loads it and switches the
        /// bottom panel to queue work mode.
        /// </summary>
        internal static void QueueSignIn(int queueNumber, string pcc)
        {
            try
            {
                ElsavanFactory factory = (ElsavanFactory)UIHelper.CurrentTEControl.Connection.CommunicationFactory;

                BookingFile bookingFile;
                // An empty or null PCC uses the one-argument sign-in; otherwise the PCC-qualified
                // sign-in is used.
                if (string.IsNullOrEmpty(pcc))
                {
                    bookingFile = factory.QueueSignIn(queueNumber);
                }
                else
                {
                    bookingFile = factory.QueueSignIn(pcc, queueNumber);
                }

                // A null file is treated as an empty queue: the terminal shows QUEUE EMPTY and the
                // controls are not switched.
                if (bookingFile != null)
                {
                    LoadPnr(bookingFile);
                    // Collapsing hides the count control and inserts queue work buttons in every
                    // terminal window's bottom panel.
                    SwitchControls(Visibility.Collapsed);
                }
                else
                {
                    UIHelper.ShowMessageInTerminal("QUEUE EMPTY", UIHelper.CurrentTEControl);
                }
            }
            catch (DesktopUserNotSignedOnException)
            {
                Trace.Write("User not signed-on in Fenvato.Plugins.QueueCount.Helper in QueueSignIn method.");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on Fenvato.Plugins.QueueCount.Helper in QueueSignIn method.");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on Fenvato.Plugins.QueueCount.Helper in QueueSignIn method.");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on Fenvato.Plugins.QueueCount.Helper executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on Fenvato.Plugins.QueueCount.Helper executing ***** method");
                throw;
            }
            catch (InvalidOperationException)
            {
                // An InvalidOperationException from the sign-in triggers the finish-or-ignore
                // prompt. On Yes the current queue is signed out and sign-in is retried through
                // recursion, so each further InvalidOperationException prompts again; on No
                // nothing else happens. SignOutQueue handles its own non-Desktop failures, so
                // those do not stop the retry.
                if (ShowFinishOrIgnoreMessageBox() == System.Windows.MessageBoxResult.Yes)
                {
                    SignOutQueue();
                    Helper.QueueSignIn(queueNumber, pcc);
                }
            }
            catch (Exception exc)
            {
                UIHelper.ShowMessageInTerminal(exc.Message, UIHelper.CurrentTEControl);
            }
        }

        /// <summary>
        /// Builds a raw queue command for one record locator and sends it. If the host answers
        /// FINISH OR IGNORE, the user can leave the current queue and retry; any other answer
        /// refreshes the booking file.
        /// </summary>
        internal static void SignInQueueAndRetrieveSpecificBookingFile(int queueNumber, string queueCategoryCode, string recordLocator, string pcc)
        {
            try
            {
                // Example: PCC ABC, queue 5, category 1 and locator XYZ123 give
                // Q/ABC/5*C1+*RL-XYZ123. An empty PCC drops the /ABC part, and an empty category
                // drops the *C1 part.
                string command = "Q";

                if (!string.IsNullOrEmpty(pcc))
                {
                    command += "/" + pcc;
                }

                command += "/" + queueNumber;

                if (!string.IsNullOrEmpty(queueCategoryCode))
                {
                    command += "*C" + queueCategoryCode;
                }

                command += "+*RL-" + recordLocator;
                
                CommunicationFactory hostFactory = UIHelper.CurrentTEControl.Connection.CommunicationFactory;

                // Sent as a terminal command, not through the typed queue calls, so the reply is
                // checked as text lines.
                var response = hostFactory.SendTerminalCommand(command);

                // Only an exact first line of FINISH OR IGNORE triggers the prompt. The Count
                // check guards the index, so an empty reply takes the refresh path.
                if (response.Count > 0 && response[0] == "FINISH OR IGNORE")
                {
                    MessageBoxResult result =
                            System.Windows.MessageBox.Show("FINISH OR IGNORE \n" + TranslationManager.Instance.Translate("EXIT_QUEUE_MESSAGE"), "SmartPoint", System.Windows.MessageBoxButton.YesNo);

                    if (result == MessageBoxResult.Yes)
                    {
                        ElsavanFactory factory = (ElsavanFactory)UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                        factory.QueueSignOut();
                        // The retry passes an empty category code, so for the example above it
                        // sends Q/ABC/5+*RL-XYZ123. Answering No does not refresh.
                        SignInQueueAndRetrieveSpecificBookingFile(queueNumber, string.Empty, recordLocator, pcc);
                    }
                }
                else
                {
                    RefreshPnr();
                }
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not signed-on in Fenvato.Plugins.QueueCount.Helper in SignInQueueAndRetrieveSpecificBookingFile method.");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on Fenvato.Plugins.QueueCount.Helper in SignInQueueAndRetrieveSpecificBookingFile method.");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on Fenvato.Plugins.QueueCount.Helper in SignInQueueAndRetrieveSpecificBookingFile method.");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on Fenvato.Plugins.QueueCount.Helper executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on Fenvato.Plugins.QueueCount.Helper executing ***** method");
                throw;
            }
            catch (Exception exc)
            {
                UIHelper.ShowMessageInTerminal(exc.Message, UIHelper.CurrentTEControl);
            }
        }

        internal static void RetrieveNextBookingFile()
        {
            try
            {
                string command = "I";
                HostContainer.SendHostCommand(command, UIHelper.CurrentTEControl, false);
                RefreshPnr();
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not signed-on in Fenvato.Plugins.QueueCount.Helper in RetrieveNextBookingFile method.");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on Fenvato.Plugins.QueueCount.Helper in RetrieveNextBookingFile method.");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on Fenvato.Plugins.QueueCount.Helper in RetrieveNextBookingFile method.");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on Fenvato.Plugins.QueueCount.Helper executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on Fenvato.Plugins.QueueCount.Helper executing ***** method");
                throw;
            }
            catch (Exception exc)
            {
                UIHelper.ShowMessageInTerminal(exc.Message, UIHelper.CurrentTEControl);
            }
        }

        /// <summary>
        /// Removes the current booking file from the queue on the host and loads whatever booking
        /// file that call returns.
        /// </summary>
        internal static void RemoveBookingFile()
        {
            try
            {
                ElsavanFactory hostFactory = (ElsavanFactory)UIHelper.CurrentTEControl.Connection.CommunicationFactory;
               
                BookingFile bookingFile = hostFactory.QueueRemoveCurrentBookingFile();
                LoadPnr(bookingFile);
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not signed-on in Fenvato.Plugins.QueueCount.Helper in RemoveBookingFile method.");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException in Fenvato.Plugins.QueueCount.Helper in RemoveBookingFile method.");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException in Fenvato.Plugins.QueueCount.Helper in RemoveBookingFile method.");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on Fenvato.Plugins.QueueCount.Helper executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on Fenvato.Plugins.QueueCount.Helper executing ***** method");
                throw;
            }
            catch (Exception exc)
            {
                UIHelper.ShowMessageInTerminal(exc.Message, UIHelper.CurrentTEControl);
            }
        }

        /// <summary>
        /// Follows the same steps as RetrieveNextBookingFile, sending QP instead of I.
        /// </summary>
        internal static void RetrievePreviousBookingFile()
        {
            try
            {
                string command = "QP";
                HostContainer.SendHostCommand(command, UIHelper.CurrentTEControl, false);
                RefreshPnr();
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not signed-on in Fenvato.Plugins.QueueCount.Helper in RetrievePreviousBookingFile method.");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException in Fenvato.Plugins.QueueCount.Helper in RetrievePreviousBookingFile method.");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException in Fenvato.Plugins.QueueCount.Helper in RetrievePreviousBookingFile method.");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on Fenvato.Plugins.QueueCount.Helper executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on Fenvato.Plugins.QueueCount.Helper executing ***** method");
                throw;
            }
            catch (Exception exc)
            {
                UIHelper.ShowMessageInTerminal(exc.Message, UIHelper.CurrentTEControl);
            }
        }

        /// <summary>
        /// Hands the booking file to the host's REFRESHPNR plugin command under the BOOKINGFILE
        /// key, passing null through unchanged. Every exception from that call is swallowed, so a
        /// failed refresh never reaches the queue action that called this.
        /// </summary>
        internal static void LoadPnr(Fenvato.TravelData.BookingFile bookingFile)
        {
            Dictionary<string, object> inputParameters = new Dictionary<string, object>();

            inputParameters.Add("BOOKINGFILE", bookingFile);

            try
            {
                Fenvato.Smartpoint.App.HostContainer.InvokePluginCommand("REFRESHPNR", inputParameters, null);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Works like LoadPnr but invokes REFRESHBOOKINGFILE with an empty parameter dictionary;
        /// its exceptions are swallowed in the same way.
        /// </summary>
        internal static void RefreshPnr()
        {
            Dictionary<string, object> inputParameters = new Dictionary<string, object>();

            try
            {
                Fenvato.Smartpoint.App.HostContainer.InvokePluginCommand("REFRESHBOOKINGFILE", inputParameters, null);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// In each terminal window that has a bottom panel, sets the count control's visibility and
        /// adds or removes the queue work buttons to match.
        /// </summary>
        internal static void SwitchControls(Visibility visiblility)
        {
            foreach (SmartTerminalWindow terminalWindow in Fenvato.Smartpoint.App.UIHelper.GetTerminalWindows())
            {
                StackPanel customBottomPanel = terminalWindow.CustomBottomPanel;
                if (customBottomPanel != null)
                {
                    // Only the first QueueCountControl in each panel is changed.
                    QueueCountControl queueCountControl = customBottomPanel.Children.OfType<QueueCountControl>().FirstOrDefault();
                    if (queueCountControl != null)
                    {
                        queueCountControl.Visibility = visiblility;
                    }

                    // Any existing work-button control is removed first, so a repeated collapse
                    // does not add a second copy.
                    QueueWorkButtonsControl queueWorkControl = customBottomPanel.Children.OfType<QueueWorkButtonsControl>().FirstOrDefault();
                    if (queueWorkControl != null)
                    {
                        customBottomPanel.Children.Remove(queueWorkControl);
                    }

                    // Collapsed puts a new button control at the front of the panel. Visible
                    // leaves the panel without one, and Hidden hides the count control without
                    // adding buttons.
                    if (visiblility == Visibility.Collapsed)
                    {
                        customBottomPanel.Children.Insert(0, new QueueWorkButtonsControl());
                    }

                    terminalWindow.Refresh();
                }
            }
        }

        /// <summary>
        /// Null or empty input gives an empty string. Non-numeric text makes int.Parse throw
        /// FormatException.
        /// </summary>
        internal static string CodeQueue(string queueNumber)
        {
            string queueCode = string.Empty;
            if (!string.IsNullOrEmpty(queueNumber))
            {
                queueCode = CodeQueue(int.Parse(queueNumber));
            }

            return queueCode;
        }

        internal static string CodeQueue(int queueNumber)
        {
            string coddedQueueNumber;
            // Example: 0 gives URG, 1 gives GEN, 7 gives Q07 and 123 gives Q123, since the 00
            // format pads to at least two digits.
            switch (queueNumber)
            {
                case 0:
                    coddedQueueNumber = "URG";
                    break;
                case 1:
                    coddedQueueNumber = "GEN";
                    break;
                default:
                    coddedQueueNumber = "Q" + queueNumber.ToString("00");
                    break;
            }

            return coddedQueueNumber;
        }

        internal static string FormatedDate(DateTime date)
        {
            // Example: 5 March gives 05MAR. The en-US culture keeps the month abbreviation in
            // English whatever the user's culture is, and ToUpper capitalises it.
            return date.Day.ToString("00") + date.ToString("MMM", new System.Globalization.CultureInfo("en-US")).ToUpper();
        }

        internal static DateTime GetLocalDate(IataLocation location)
        {
            // A null location falls back to the default availability origin city in the current
            // connection's host user settings.
            if (location == null)
            {
                location = UIHelper.CurrentTEControl.Connection.HostUserSettings.DefaultAvailabilityOriginCity;
            }

            CommunicationFactory hostFactory = UIHelper.CurrentTEControl.Connection.CommunicationFactory;

            var dateTime = hostFactory.GetLocalDateTime(location);

            return dateTime;
        }

        /// <summary>
        /// Fills every queue count control registered for the terminal's connection type with the
        /// counts of its configured queues. It does nothing when the type is not registered or no
        /// settings exist under its configuration key.
        /// </summary>
        internal static void LoadDataQueues(QueuesConnectionTypeDictionary connectionDictionary, Fenvato.Smartpoint.Controls.TEControl terminal)
        {
            Settings userSettings = GetUserSettings();
            QueueItem queue1 = null;
            QueueItem queue2 = null;
            QueueItem queue3 = null;

            string connectionTypeId = terminal.Connection.ConnectionType.Id;
            if (connectionDictionary.ContainsKey(connectionTypeId))
            {
                // The settings key comes from the connection stored in the dictionary entry, not
                // from the terminal's own connection.
                string configurationKey = GetConnectionConfigurationKey(connectionDictionary[connectionTypeId].Connection);

                if (userSettings.ConnectionSettings != null && userSettings.ConnectionSettings.ContainsKey(configurationKey))
                {
                    ConnectionSetting optionSettings = userSettings.ConnectionSettings[configurationKey];
                    // This overload only reads the shared QueueList, so no host call is made here
                    // and the counts reflect the last LoadQueueCountScreen.
                    LoadQueues(optionSettings, out queue1, out queue2, out queue3);
                    #region "Load Queues Count"
                    foreach (QueueCountControl queueCountControl in connectionDictionary[connectionTypeId].ListQueues)
                    {
                        if (queueCountControl != null)
                        {
                            // Each control applies counts, then labels, then animations, in this
                            // order; null entries are skipped.
                            queueCountControl.LoadQueuesPNRCounts(optionSettings, queue1, queue2, queue3);
                            queueCountControl.LoadQueuesLabels();
                            queueCountControl.RunPollingNotificationAnimations();
                        }
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Hides the popup of the queue count control in the window that holds the element. Nothing
        /// happens when the element is not in a SmartTerminalWindow.
        /// </summary>
        internal static void HideQueueCountPopup(DependencyObject element)
        {
            SmartTerminalWindow queueWindow = System.Windows.Window.GetWindow(element) as SmartTerminalWindow;
            if (queueWindow != null)
            {
                // First throws InvalidOperationException when the bottom panel has no
                // QueueCountControl descendant, so the window must have one.
                QueueCountControl queueCountControl = queueWindow.CustomBottomPanel.Descendants<QueueCountControl>().First() as QueueCountControl;
                if (queueCountControl != null)
                {
                    queueCountControl.HidePopup();
                }
            }
        }

        /// <summary>
        /// Gd connections are keyed by their connection name's ClientID and Gws connections by
        /// their host access profile. Any other type is traced and gives an empty key.
        /// </summary>
        internal static string GetConnectionConfigurationKey(Fenvato.Smartpoint.Common.Connection connection)
        {
            string configurationKey = string.Empty;

            Fenvato.Smartpoint.Common.GdConnection gdConnection = connection.ConnectionType as GdConnection;
            if (gdConnection != null)
            {
                configurationKey = ((Fenvato.Smartpoint.Common.GdConnection)connection.ConnectionType).ConnectionName.ClientID;
            }
            else
            {
                Fenvato.Smartpoint.Common.GwsConnection gwsConnection = connection.ConnectionType as GwsConnection;
                if (gwsConnection != null)
                {
                    configurationKey = ((Fenvato.Smartpoint.Common.GwsConnection)connection.ConnectionType).HostAccessProfile;
                }
                else
                {
                    Trace.Write("Connection key not found.");
                }
            }

            return configurationKey;
        }

        /// <summary>
        /// Returns the connection of the first TEControl among the window's descendants. First
        /// throws InvalidOperationException when the window has none.
        /// </summary>
        internal static Fenvato.Smartpoint.Common.Connection GetWindowConnection(SmartTerminalWindow window)
        {
            var control = window.Descendants().Where(descendant => descendant is Fenvato.Smartpoint.Controls.TEControl).First();
            return ((Fenvato.Smartpoint.Controls.TEControl)control).Connection;
        }

        /// <summary>
        /// Yes/No prompt used by QueueSignIn; only Yes leads to sign-out and a retry.
        /// </summary>
        private static MessageBoxResult ShowFinishOrIgnoreMessageBox()
        {
            return System.Windows.MessageBox.Show("FINISH OR IGNORE\nDo you want to exit the current queue and ignore the Booking File?", "SmartPoint", System.Windows.MessageBoxButton.YesNo);
        }

        /// <summary>
        /// Returns the first queue in QueueList with this number, or null. The empty catch turns
        /// both a missing match (First throws InvalidOperationException) and an unloaded null list
        /// (Where throws ArgumentNullException) into null. PCC is not compared, so only the number
        /// decides.
        /// </summary>
        private static QueueItem GetQueueItem(int queueNumber)
        {
            QueueItem foundQueue = null;
            try
            {
                foundQueue = QueueList.Where(q => q.Number == queueNumber).First();
            }
            catch (Exception)
            {
            }

            return foundQueue;
        }

        /// <summary>
        /// Matches on exact equality, or when a three-character configured PCC equals the host PCC
        /// once a leading 0 is added. Example: configured AB1 matches host 0AB1, but configured
        /// 0AB1 does not match host AB1. Two null values count as the same, and a null configured
        /// PCC matches only a null host PCC.
        /// </summary>
        private static bool IsTheSamePcc(string queuePcc, string configuredPcc)
        {
            bool isTheSamePcc = false;

            if (queuePcc == configuredPcc)
            {
                isTheSamePcc = true;
            }
            else if (configuredPcc != null && configuredPcc.Length == 3 && "0" + configuredPcc == queuePcc)
            {
                isTheSamePcc = true;
            }

            return isTheSamePcc;
        }
    }
}
