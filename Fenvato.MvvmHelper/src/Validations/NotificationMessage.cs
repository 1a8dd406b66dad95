namespace Fenvato.MvvmHelper.Validations
{
    /// <summary>One message shown to the user by a view model: an error, a warning or a success.</summary>
    public class NotificationMessage
    {
        internal NotificationMessage(NotificationKind kind, string message, string key, bool isDismissable, ErrorCode? errorCode)
        {
            Kind = kind;
            Message = message;
            Key = key ?? string.Empty;
            IsDismissable = isDismissable;
            ErrorCode = errorCode;
        }

        public NotificationKind Kind { get; private set; }

        public string Message { get; private set; }

        /// <summary>A message added under the key of an earlier one replaces it; empty for none.</summary>
        public string Key { get; private set; }

        /// <summary>True when the user may close the message.</summary>
        public bool IsDismissable { get; private set; }

        public ErrorCode? ErrorCode { get; private set; }

        public override string ToString()
        {
            return Message;
        }
    }

    public enum NotificationKind
    {
        Error,
        Warning,
        Success
    }
}
