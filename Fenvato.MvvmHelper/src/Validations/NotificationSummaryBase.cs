/*
 * Keeps three observable message lists, errors, warnings and successes, that a bound view displays
 * as they change. Every Add method builds a NotificationMessage of the matching kind and goes
 * through Add, which replaces an earlier message with the same key in that list, so a repeated
 * check updates its message instead of stacking copies. The lists are created once and only ever
 * cleared or changed in place, so bindings made to them stay valid.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Fenvato.MvvmHelper.Validations
{
    /// <summary>
    /// Base of the view models that report errors, warnings and successes to their view. The view
    /// shows the three lists; <see cref="ClearNotifications"/> empties them before a new action.
    /// </summary>
    public abstract class NotificationSummaryBase : INotifyPropertyChanged
    {
        protected NotificationSummaryBase()
        {
            ErrorMessages = new ObservableCollection<NotificationMessage>();
            WarningMessages = new ObservableCollection<NotificationMessage>();
            SuccessMessages = new ObservableCollection<NotificationMessage>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<NotificationMessage> ErrorMessages { get; private set; }

        public ObservableCollection<NotificationMessage> WarningMessages { get; private set; }

        public ObservableCollection<NotificationMessage> SuccessMessages { get; private set; }

        /// <summary>Raises <see cref="PropertyChanged"/> for the property named.</summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>Removes every error, warning and success message.</summary>
        public void ClearNotifications()
        {
            ErrorMessages.Clear();
            WarningMessages.Clear();
            SuccessMessages.Clear();
        }

        /// <summary>
        /// Unkeyed, so every call appends a new error even when the text repeats.
        /// </summary>
        public void AddErrorMessage(string message)
        {
            AddErrorMessage(message, string.Empty);
        }

        public void AddErrorMessage(string message, string key)
        {
            // Errors are never dismissable and carry no error code.
            Add(ErrorMessages, new NotificationMessage(NotificationKind.Error, message, key, false, null));
        }

        public void AddWarningMessage(string message)
        {
            // Unkeyed and dismissable.
            AddWarningMessage(message, string.Empty, true);
        }

        public void AddWarningMessage(string message, string key, bool isDismissable)
        {
            Add(WarningMessages, new NotificationMessage(NotificationKind.Warning, message, key, isDismissable, null));
        }

        public void AddWarningMessage(string message, bool isDismissable, ErrorCode errorCode, string key)
        {
            Add(WarningMessages, new NotificationMessage(NotificationKind.Warning, message, key, isDismissable, errorCode));
        }

        public void AddSuccessMessage(string message)
        {
            // Successes are always unkeyed and dismissable.
            Add(SuccessMessages, new NotificationMessage(NotificationKind.Success, message, string.Empty, true, null));
        }

        /// <summary>Adds the message; one with the same non-empty key is replaced.</summary>
        private static void Add(ObservableCollection<NotificationMessage> messages, NotificationMessage message)
        {
            // Empty keys skip the replacement, so unkeyed messages accumulate. Replacement is per
            // list: an error keyed Date leaves a warning keyed Date in place.
            if (message.Key.Length > 0)
            {
                // ToList snapshots the matches first, since removing from the collection while
                // enumerating Where over it would throw.
                foreach (NotificationMessage old in messages.Where(m => m.Key == message.Key).ToList())
                {
                    messages.Remove(old);
                }
            }

            // A replacing message goes to the end of the list, not to the old message's position.
            messages.Add(message);
        }
    }
}
