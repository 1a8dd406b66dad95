/*
 * Shows the application's own modal message box and returns the user's choice. Every public Show
 * overload forwards to the private ShowMessageBox, passing null or false for the options it does
 * not take, so the window keeps its own defaults for them. ShowMessageBox reruns itself on the UI
 * dispatcher when it is called from another thread. It then builds one MessageBoxWindow held in a
 * field, picks an owner, shows the window and copies the don't-show-again checkbox into
 * DontDisplayMessageAgain. While that field is set, any further request returns
 * MessageBoxResult.None.
 */
using System;
using System.Linq;
using System.Windows;
using System.Linq.Expressions;
using Fenvato.Logging;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Controls
{
    public class MessageBoxService : IMessageBoxService
    {
        /// <summary>
        /// Non-null only from construction until ShowDialog returns; ShowMessageBox reads it as "a
        /// box is already open".
        /// </summary>
        private MessageBoxWindow _messageBoxWindow;

        public MessageBoxService() { }

        #region Events

        /// <summary>
        /// The overloads differ only in what they forward: a missing caption, button, icon or
        /// default result goes through as null, and a missing selectable or don't-show-again flag
        /// as false. For example Show("Saved") gets the application name as caption and no icon.
        /// </summary>
        public MessageBoxResult Show(String messageBoxText)
        {
            return ShowMessageBox(messageBoxText, null, false, null, null, null, false, null);
        }

        public MessageBoxResult Show(String messageBoxText, Window owner)
        {
            return ShowMessageBox(messageBoxText, null, false, null, null, null, false, owner);
        }

        public MessageBoxResult Show(String messageBoxText, bool isMessageSelectable)
        {
            return ShowMessageBox(messageBoxText, null, isMessageSelectable, null, null, null, false, null);
        }

        public MessageBoxResult Show(String messageBoxText, bool isMessageSelectable, Window owner)
        {
            return ShowMessageBox(messageBoxText, null, isMessageSelectable, null, null, null, false, owner);
        }

        public MessageBoxResult Show(String messageBoxText, MessageBoxButton button)
        {
            return ShowMessageBox(messageBoxText, null, false, button, null, null, false, null);
        }

        public MessageBoxResult Show(String messageBoxText, MessageBoxButton button, Window owner)
        {
            return ShowMessageBox(messageBoxText, null, false, button, null, null, false, owner);
        }

        /// <summary>
        /// True makes the don't-show-again checkbox visible; read DontDisplayMessageAgain after the
        /// call to see whether it was ticked.
        /// </summary>
        public MessageBoxResult Show(String messageBoxText, MessageBoxButton button, bool dontDisplayMessageAgain)
        {
            return ShowMessageBox(messageBoxText, null, false, button, null, null, dontDisplayMessageAgain, null);
        }

        public MessageBoxResult Show(String messageBoxText, MessageBoxButton button, bool dontDisplayMessageAgain, Window owner)
        {
            return ShowMessageBox(messageBoxText, null, false, button, null, null, dontDisplayMessageAgain, owner);
        }

        public MessageBoxResult Show(String messageBoxText, MessageBoxButton button, MessageBoxImage icon)
        {
            return ShowMessageBox(messageBoxText, null, false, button, icon, null, false, null);
        }

        public MessageBoxResult Show(String messageBoxText, MessageBoxButton button, MessageBoxImage icon, Window owner)
        {
            return ShowMessageBox(messageBoxText, null, false, button, icon, null, false, owner);
        }

        public MessageBoxResult Show(String messageBoxText, MessageBoxButton button, MessageBoxImage icon, bool dontDisplayMessageAgain)
        {
            return ShowMessageBox(messageBoxText, null, false, button, icon, null, dontDisplayMessageAgain, null);
        }

        public MessageBoxResult Show(String messageBoxText, MessageBoxButton button, MessageBoxImage icon, bool dontDisplayMessageAgain, Window owner)
        {
            return ShowMessageBox(messageBoxText, null, false, button, icon, null, dontDisplayMessageAgain, owner);
        }

        public MessageBoxResult Show(String messageBoxText, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            return ShowMessageBox(messageBoxText, null, false, button, icon, defaultResult, false, null);
        }

        public MessageBoxResult Show(String messageBoxText, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, Window owner)
        {
            return ShowMessageBox(messageBoxText, null, false, button, icon, defaultResult, false, owner);
        }

        public MessageBoxResult Show(String messageBoxText, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, bool dontDisplayMessageAgain)
        {
            return ShowMessageBox(messageBoxText, null, false, button, icon, defaultResult, dontDisplayMessageAgain, null);
        }

        public MessageBoxResult Show(String messageBoxText, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, bool dontDisplayMessageAgain, Window owner)
        {
            return ShowMessageBox(messageBoxText, null, false, button, icon, defaultResult, dontDisplayMessageAgain, owner);
        }

        /// <summary>
        /// Only the overloads from here on take a caption; a null or empty one still falls back to
        /// the APPLICATION_NAME resource.
        /// </summary>
        public MessageBoxResult Show(String messageBoxText, String caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            return ShowMessageBox(messageBoxText, caption, false, button, icon, defaultResult, false, null);
        }

        public MessageBoxResult Show(String messageBoxText, String caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, Window owner)
        {
            return ShowMessageBox(messageBoxText, caption, false, button, icon, defaultResult, false, owner);
        }

        public MessageBoxResult Show(String messageBoxText, String caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, bool dontDisplayMessageAgain)
        {
            return ShowMessageBox(messageBoxText, caption, false, button, icon, defaultResult, dontDisplayMessageAgain, null);
        }

        public MessageBoxResult Show(String messageBoxText, String caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, bool dontDisplayMessageAgain, Window owner)
        {
            return ShowMessageBox(messageBoxText, caption, false, button, icon, defaultResult, dontDisplayMessageAgain, owner);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Returns the dialog's result, or None when a box from this service is already open.
        /// </summary>
        private MessageBoxResult ShowMessageBox(String messageBoxText, String caption, bool isMessageSelectable, MessageBoxButton? button, MessageBoxImage? icon, MessageBoxResult? defaultResult, bool dontDisplayMessageAgain, Window owner)
        {
            // Re-entrancy guard: no second window is built and nothing is queued.
            if (_messageBoxWindow != null)
                return MessageBoxResult.None;

                // Text is normalised twice, here by UIHelper and again below where each "^"
                // becomes Environment.NewLine, so "Saved^Restart needed" shows on two lines.
                messageBoxText = UIHelper.Instance.ReplaceCharacterNewline(messageBoxText);

                var toReturn = MessageBoxResult.None;

                caption = string.IsNullOrEmpty(caption) ? Properties.Resources.APPLICATION_NAME : caption;

                if (Application.Current != null)
                {
                    // WPF windows must be created on the dispatcher's thread, so a call from any
                    // other thread is rerun through Dispatcher.Invoke.
                    if (!Application.Current.Dispatcher.CheckAccess())
                    {
                        Action action = () =>
                        {
                            toReturn = ShowMessageBox(messageBoxText, caption, isMessageSelectable, button, icon, defaultResult, dontDisplayMessageAgain, owner);
                        };

                        // Invoke runs the lambda synchronously, so the captured toReturn already
                        // holds the nested call's result when it is returned below.
                        var item = Application.Current.Dispatcher.Invoke(action, new object[0]);

                        return toReturn;
                    }
                }

                // Construct the message box window.
                _messageBoxWindow = new MessageBoxWindow
                {
                    IsMessageSelectable = isMessageSelectable,
                    Message = messageBoxText.Replace("^", Environment.NewLine),
                    Caption = caption,
                };

                // The desktop becomes the owner when EmbedInDesktop is on and HideDesktop is off;
                // otherwise a visible main window is used. An active host page found below
                // replaces either choice.
                if (!_messageBoxWindow.IsLoaded && !Properties.Settings.Default.HideDesktop && Properties.Settings.Default.EmbedInDesktop)
                {
                    UIHelper.Instance.SetDesktopAsOwner(_messageBoxWindow);
                }
                else if (!_messageBoxWindow.IsLoaded && Application.Current.MainWindow != null && Application.Current.MainWindow.IsVisible)
                {
                    // Set owner to main window.
                    _messageBoxWindow.Owner = Application.Current.MainWindow;
                }

                // Set icon if it is specified.
                if (icon != null)
                {
                    // Nullable options are unwrapped only when supplied, so an omitted one keeps
                    // the window's own value.
                    _messageBoxWindow.ImageType = (MessageBoxImage)icon;
                }

                // Set button type if it is specified.
                if (button != null)
                {
                    _messageBoxWindow.ButtonType = (MessageBoxButton)button;
                }

                // Set default button if it is specified.
                if (defaultResult != null)
                {
                    _messageBoxWindow.DefaultResult = (MessageBoxResult)defaultResult;
                }

                // Set wether message box should be displayed again or not.
                _messageBoxWindow.IsDontShowAgainVisible = dontDisplayMessageAgain;

                // Check if there is an owner message box.
                var ownerWindow = Application.Current.Windows.OfType<Window>().FirstOrDefault(m => m.GetType().ToString().Contains("Fenvato.Smartpoint.HostPages.") && m.IsActive);

                // An active window whose type name contains "Fenvato.Smartpoint.HostPages." wins
                // over the owner chosen above.
                if (ownerWindow != null)
                {
                    _messageBoxWindow.Owner = ownerWindow;
                }
                _messageBoxWindow.Topmost = true;
                // Show message box.
                toReturn = _messageBoxWindow.ShowDialog();

                // Read after ShowDialog returns, so it holds the checkbox state at close; each box
                // actually shown overwrites it.
                DontDisplayMessageAgain = _messageBoxWindow.IsDontShowAgainChecked;

                // Clearing the field reopens the guard; until then further calls return None.
                _messageBoxWindow = null;

                return toReturn;
        }

        #endregion

        /// <summary>
        /// Holds the value from the last box shown; calls rejected by the guard leave it unchanged.
        /// </summary>
        public bool DontDisplayMessageAgain { get; private set; }
    }
}
