/*
 * Holds an obsolete alert message with content, type, source and display settings for IMessage
 * consumers, and raises PropertyChanged when the fields kept in private storage are set. A new
 * message captures the current time plus the connection type and work area of the UI helper's
 * current control. A copy takes another IMessage's values but gets a fresh time stamp. IsEqual
 * matches messages by content and origin, and IsIntoTimeWindow tests their age in minutes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Imaging;
using Fenvato.Smartpoint.CommonLibrary.Interfaces;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Helpers.SmartAlerts
{
    [Obsolete]
    public class SmartAlertMessage : IMessage, INotifyPropertyChanged
    {
        /// <summary>
        /// These are the backing fields for the properties whose setters raise PropertyChanged. The
        /// auto-properties below change silently, without notification.
        /// </summary>
        private object content;
        private MessageContentTypeEnum contentType;
        private MessageTypeEnum messageType;
        private string source;
        private DateTime timeStamp;
        private bool isRead;
        private bool hideStatusBorder;
        private string category;
        private string workArea;
        private string connection;

        /// <summary>
        /// UIHelper.Instance.CurrentTEControl and its Connection must already be set, since both
        /// values are read through that chain here.
        /// </summary>
        [Obsolete]
        public SmartAlertMessage()
        {
            TimeStamp = DateTime.Now;
            Connection = UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Description;
            WorkArea = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentWorkArea;
        }

        /// <summary>
        /// A null argument leaves every property at its default, including a TimeStamp of
        /// DateTime.MinValue. Category, SubMesssages and LifeTime are not copied. TimeStamp is
        /// reset to now rather than taken from the source message.
        /// </summary>
        [Obsolete]
        public SmartAlertMessage(IMessage message)
        {
            if (message != null)
            {
                Content = message.Content;
                ContentType = message.ContentType;
                MessageType = message.MessageType;
                Source = message.Source;
                TimeStamp = DateTime.Now;
                IsRead = message.IsRead;
                HideStatusBorder = message.HideStatusBorder;
                TimeToClose = message.TimeToClose;
                FullMessage = message.FullMessage;
                SummaryMessage = message.SummaryMessage;
                ActionButtonTextContent = message.ActionButtonTextContent;
                Action = message.Action;
                Image = message.Image;
                Priority = message.Priority;
                WorkArea = message.WorkArea;
                Connection = message.Connection;
            }
        }

        #region IMessage Members

        /// <summary>
        /// Neither constructor sets this property, so it stays null until assigned.
        /// </summary>
        public List<IMessage> SubMesssages { get; set; }

        public object Content
        {
            get { return content; }
            set
            {
                content = value;
                NotifyPropertyChanged("Content");
            }
        }

        public MessageContentTypeEnum ContentType
        {
            get { return contentType; }
            set
            {
                contentType = value;
                NotifyPropertyChanged("ContentType");
            }
        }

        public string Category
        {
            get { return category; }
            set
            {
                category = value;
                NotifyPropertyChanged("Category");
            }
        }

        public MessageTypeEnum MessageType
        {
            get { return messageType; }
            set
            {
                messageType = value;
                NotifyPropertyChanged("MessageType");
            }
        }

        public string Source
        {
            get { return source; }
            set
            {
                source = value;
                NotifyPropertyChanged("Source");
            }
        }

        public DateTime TimeStamp
        {
            get { return timeStamp; }
            set
            {
                timeStamp = value;
                NotifyPropertyChanged("TimeStamp");
            }
        }

        public DateTime LifeTime { get; set; }

        public bool IsRead
        {
            get { return isRead; }
            set
            {
                isRead = value;
                NotifyPropertyChanged("IsRead");
            }
        }

        public bool HideStatusBorder
        {
            get { return hideStatusBorder; }
            set
            {
                hideStatusBorder = value;
                NotifyPropertyChanged("HideStatusBorder");
            }
        }

        /// <summary>
        /// The copying constructor copies these auto-properties, but changing them raises no
        /// PropertyChanged.
        /// </summary>
        public uint TimeToClose { get; set; }

        public string FullMessage { get; set; }

        public string SummaryMessage { get; set; }

        public string ActionButtonTextContent { get; set; }

        public Action Action { get; set; }

        public BitmapSource Image { get; set; }

        public PriorityTypeEnum Priority { get; set; }

        public string WorkArea
        {
            get { return workArea; }
            set
            {
                workArea = value;
                NotifyPropertyChanged("WorkArea");
            }
        }

        /// <summary>
        /// Code outside this assembly can read Connection but cannot assign it.
        /// </summary>
        public string Connection
        {
            get { return connection; }
            internal set
            {
                connection = value;
                NotifyPropertyChanged("Connection");
            }
        }

        /// <summary>
        /// Two messages match when content, content type, message type and source agree. Content is
        /// compared with Equals, so this instance's Content must not be null. Time stamps, read
        /// state and message texts are ignored, and a null argument gives false.
        /// </summary>
        internal bool IsEqual(SmartAlertMessage message)
        {
            return (message != null && Content.Equals(message.Content)
                    && ContentType == message.ContentType
                    && MessageType == message.MessageType
                    && Source == message.Source);
        }

        /// <summary>
        /// The age in fractional minutes since TimeStamp is compared with the window. A message
        /// stamped 3.5 minutes ago is inside a window of 5 but not one of 3. A future stamp gives a
        /// negative age and always counts as inside.
        /// </summary>
        internal bool IsIntoTimeWindow(uint timeWindow)
        {
            DateTime currentDateTime = DateTime.Now;
            return currentDateTime.Subtract(TimeStamp).TotalMinutes <= timeWindow;
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given property name, and does nothing when no handler is
        /// attached.
        /// </summary>
        public void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion
    }
}
