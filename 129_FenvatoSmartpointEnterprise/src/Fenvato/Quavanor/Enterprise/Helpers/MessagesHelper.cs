/*
 * Static helpers build agent alert messages and hand clear, display and message-box work to the UI
 * dispatcher of the current control, invoking it from short-lived STA threads. A shared reference
 * to the most recent category-clear thread lets a later display wait for that clear before
 * pushing, so clear-then-display calls reach the alert panel in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Fenvato.Smartpoint.CommonLibrary.Interfaces;
using Fenvato.Smartpoint.Enterprise.Models;
using Fenvato.Smartpoint.Helpers.AgentAlerts;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Quavanor.Enterprise.Helpers
{
    public class MessagesHelper
    {
        /// <summary>
        /// Holds only the newest clear thread; volatile so a display started on another thread
        /// reads the latest assignment.
        /// </summary>
        private static volatile Thread _lastClearThread;

        /// <summary>
        /// A string body selects this overload and is tagged as Html; the object overload below
        /// tags its content as Text.
        /// </summary>
        public static IgnorableMessage CreateAgentAlertMessage(string messageCategory, string messageContent,
            MessageTypeEnum messageType)
        {
            return new IgnorableMessage
            {
                Category = messageCategory,
                Source = messageCategory,
                SummaryMessage = messageContent,
                ContentType = MessageContentTypeEnum.Html,
                MessageType = messageType
            };
        }

        public static AgentAlertMessage CreateAgentAlertMessage(string messageCategory, object messageContent,
            MessageTypeEnum messageType)
        {
            return new AgentAlertMessage
            {
                Category = messageCategory,
                Source = messageCategory,
                Content = messageContent,
                ContentType = MessageContentTypeEnum.Text,
                MessageType = messageType
            };
        }

        public static void DisplayMessages(List<AgentAlertMessage> messagesList, bool clearMessagesBefore,
            bool displayPanel)
        {
            // An empty list starts no thread and shows nothing.
            if (messagesList.Any())
            {
                // Captured before the thread starts, so the display waits only for clears begun
                // before this call, not later ones.
                var pendingClear = _lastClearThread;
                var thread = new Thread(() =>
                {
                    if (pendingClear != null)
                    {
                        // Blocks this worker, not the caller, until that clear's synchronous
                        // dispatcher call has deleted the category.
                        pendingClear.Join();
                    }
                    UIHelper.Instance.CurrentTEControl.Dispatcher.Invoke(DispatcherPriority.Normal,
                        new Action(() =>
                        {
                            AgentAlertsHelper.Instance.PushMessage(messagesList.OfType<IMessage>().ToList(),
                                clearMessagesBefore, displayPanel);
                        }));
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
            }
        }

        public static void ClearMessageCategory(string messageCategory)
        {
            if (!String.IsNullOrEmpty(messageCategory))
            {
                var thread = new Thread(() =>
                {
                    UIHelper.Instance.CurrentTEControl.Dispatcher.Invoke(DispatcherPriority.Normal,
                        new Action(() =>
                        {
                            AgentAlertsHelper.Instance.DeleteMessageFromPlugin(messageCategory);
                        }));
                });
                thread.SetApartmentState(ApartmentState.STA);
                // Published before Start so a DisplayMessages call right after this one already
                // sees it and joins it.
                _lastClearThread = thread;
                thread.Start();
            }
        }

        public static MessageBoxResult ShowMessageBoxWrapper(string message, MessageBoxButton buttons,
            MessageBoxImage imageToDisplay)
        {
            var result = MessageBoxResult.No;

            // On the UI thread the box is shown directly; the threaded path would Join on the UI
            // thread and block the dispatcher it waits for.
            if (UIHelper.Instance.CurrentTEControl.Dispatcher.CheckAccess())
            {
                return UIHelper.Instance.ShowMessageBox(message, buttons, imageToDisplay);
            }

            // Off the UI thread, the box is shown by the UI dispatcher, invoked from a separate STA thread.
            var thread = new Thread(() =>
            {
                UIHelper.Instance.CurrentTEControl.Dispatcher.Invoke(DispatcherPriority.Normal,
                    new Action(() =>
                    {
                        result = UIHelper.Instance.ShowMessageBox(
                            message,
                            buttons, imageToDisplay);
                    }));
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Dispatcher.Invoke is synchronous, so after Join the worker has written result and
            // the caller gets the user's choice.
            thread.Join();

            return result;
        }

        public static void CleanAndDisplayMessage(string category, string message, MessageTypeEnum type)
        {
            var myMessage = CreateAgentAlertMessage(category, message, type);
            // Clearing first, then displaying with clearMessagesBefore false, removes the old
            // entries of only this category; the display thread joins this clear before pushing.
            ClearMessageCategory(category);
            DisplayMessages(new List<AgentAlertMessage> {myMessage}, false, true);
        }
    }
}
