/*
 * Holds one agent alert as a bindable model that raises PropertyChanged from each settable
 * property's setter so a bound view can refresh. The parameterless constructor marks the alert as
 * an AgentAlert with Info priority and reads the connection type description and current work area
 * from UIHelper's current terminal control. The copy constructor takes its values from another
 * IMessage instead. Both constructors wire CommandAd to run the stored Action and
 * FullMessageCommand to toggle FullMessageIsShown. IsEqual and IsIntoTimeWindow let callers
 * compare two alerts and test how recently one was stamped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Fenvato.Smartpoint.CommonLibrary.Interfaces;
using Fenvato.Smartpoint.Common;
using Fenvato.MvvmHelper;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;

namespace Fenvato.Smartpoint.Helpers.AgentAlerts
{
    public class AgentAlertMessage : IMessage, INotifyPropertyChanged
    {
        private object content;
        private MessageContentTypeEnum contentType;
        private MessageTypeEnum messageType;
        private string source;
        private DateTime timeStamp;
        private bool isRead;
        private DateTime lifeTime;
        private string fullMessage;
        private string summaryMessage;
        private Action action;
        private BitmapSource image;
        private bool fullMessageIsShown;
        private List<IMessage> subMesssages;
        private string actionButtonTextContent;
        private PriorityTypeEnum priority;
        private string category;
        private string workArea;
        private string connection;

        /// <summary>
        /// Precondition: UIHelper.Instance.CurrentTEControl, its Connection, ConnectionType and
        /// HostUserSettings must all be non-null when this runs, or the constructor throws a
        /// NullReferenceException before it finishes.
        /// </summary>
        public AgentAlertMessage()
        {
            this.MessageType = MessageTypeEnum.AgentAlert;
            this.Priority = PriorityTypeEnum.Info;
            this.TimeStamp = DateTime.Now;
            // Both constructors build these commands; an instance that lacks them has no working
            // buttons.
            this.CommandAd = new RelayCommand(this.InvokeCommandAd);
            this.FullMessageCommand = new RelayCommand(this.ShowOrHideFullMessage);

            // Default work area and connection
            this.Connection = UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Description;
            this.WorkArea = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentWorkArea;
        }

        /// <summary>
        /// On a null argument this returns at once, so every field keeps its default: both commands
        /// stay null, TimeStamp is DateTime.MinValue and MessageType is the enum's default value.
        /// Unlike the parameterless constructor, this one does not read UIHelper. SubMesssages,
        /// LifeTime and FullMessageIsShown are not copied.
        /// </summary>
        public AgentAlertMessage(IMessage message)
        {
            if (message == null)
                return;

            // String content is moved into SummaryMessage, and Content stays null; for example, a
            // Content of "Queue full" becomes SummaryMessage "Queue full", and the source's own
            // SummaryMessage is dropped.
            if (message.Content is string)
            {
                this.SummaryMessage = message.Content.ToString();
            }
            else
            {
                this.Content = message.Content;
                this.SummaryMessage = message.SummaryMessage;
            }

            this.ContentType = message.ContentType;
            this.MessageType = message.MessageType;
            this.Source = message.Source;
            this.Category = message.Category;
            // The copy is stamped with the current time rather than the source's, so
            // IsIntoTimeWindow measures from when the copy was made.
            this.TimeStamp = DateTime.Now;
            this.Image = message.Image;
            this.Action = message.Action;
            this.IsRead = message.IsRead;
            this.FullMessage = message.FullMessage;
            this.ActionButtonTextContent = message.ActionButtonTextContent;
            this.Priority = message.Priority;
            this.WorkArea = message.WorkArea;
            this.Connection = message.Connection;
            this.CommandAd = new RelayCommand(this.InvokeCommandAd);
            this.FullMessageCommand = new RelayCommand(this.ShowOrHideFullMessage);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public object Content
        {
            get
            {
                return this.content;
            }
            set
            {
                this.content = value;
                this.NotifyPropertyChanged("Content");
            }
        }

        public MessageContentTypeEnum ContentType
        {
            get
            {
                return this.contentType;
            }
            set
            {
                this.contentType = value;
                this.NotifyPropertyChanged("ContentType");
            }
        }

        public string Category
        {
            get
            {
                return this.category;
            }
            set
            {
                this.category = value;
                this.NotifyPropertyChanged("Category");
            }
        }

        public MessageTypeEnum MessageType
        {
            get
            {
                return this.messageType;
            }
            set
            {
                this.messageType = value;
                this.NotifyPropertyChanged("MessageType");
            }
        }
        public string Source
        {
            get
            {
                return this.source;
            }
            set
            {
                this.source = value;
                this.NotifyPropertyChanged("Source");
            }
        }

        public DateTime TimeStamp
        {
            get
            {
                return this.timeStamp;
            }
            set
            {
                this.timeStamp = value;
                this.NotifyPropertyChanged("TimeStamp");
            }
        }

        public bool IsRead
        {
            get
            {
                return this.isRead;
            }
            set
            {
                this.isRead = value;
                this.NotifyPropertyChanged("IsRead");
            }
        }

        public DateTime LifeTime
        {
            get
            {
                return this.lifeTime;
            }
            set
            {
                this.lifeTime = value;
                this.NotifyPropertyChanged("LifeTime");
            }
        }

        public string FullMessage
        {
            get
            {
                return this.fullMessage;
            }
            set
            {
                this.fullMessage = value;
                this.NotifyPropertyChanged("FullMessage");
            }
        }

        public string SummaryMessage
        {
            get
            {
                return this.summaryMessage;
            }
            set
            {
                this.summaryMessage = value;
                this.NotifyPropertyChanged("SummaryMessage");
            }
        }

        public string ActionButtonTextContent
        {
            get
            {
                return this.actionButtonTextContent;
            }
            set
            {
                this.actionButtonTextContent = value;
                this.NotifyPropertyChanged("ActionButtonTextContent");
            }
        }

        public Action Action
        {
            get
            {
                return this.action;
            }
            set
            {
                this.action = value;
                this.NotifyPropertyChanged("Action");
            }
        }

        public BitmapSource Image
        {
            get
            {
                return this.image;
            }
            set
            {
                this.image = value;
                this.NotifyPropertyChanged("Image");
            }
        }

        public PriorityTypeEnum Priority
        {
            get
            {
                return this.priority;
            }
            set
            {
                this.priority = value;
                this.NotifyPropertyChanged("Priority");
            }
        }

        /// <summary>
        /// No constructor assigns this, so it is null until a caller sets it.
        /// </summary>
        public List<IMessage> SubMesssages
        {
            get
            {
                return this.subMesssages;
            }
            set
            {
                this.subMesssages = value;
                this.NotifyPropertyChanged("SubMesssages");
            }
        }

        public bool FullMessageIsShown
        {
            get
            {
                return this.fullMessageIsShown;
            }
            set
            {
                this.fullMessageIsShown = value;
                this.NotifyPropertyChanged("FullMessageIsShown");
            }
        }

        /// <summary>
        /// This is read from application settings on each get and never raises PropertyChanged, so
        /// a bound view only sees a new value when it reads the property again.
        /// </summary>
        public bool FullMessageActivated
        {
            get
            {
                return Settings.Default.AgentAlertAllowsFullMessage;
            }
        }

        public string WorkArea
        {
            get
            {
                return this.workArea;
            }
            set
            {
                this.workArea = value;
                this.NotifyPropertyChanged("WorkArea");
            }
        }

        public string Connection
        {
            get
            {
                return this.connection;
            }
            // Only code in the same assembly can change the connection after construction.
            internal set
            {
                this.connection = value;
                this.NotifyPropertyChanged("Connection");
            }
        }

        [Obsolete]
        public uint TimeToClose
        {
            get;
            set;
        }

        [Obsolete]
        public bool HideStatusBorder
        {
            get;
            set;
        }

        /// <summary>
        /// Runs InvokeCommandAd; set by both constructors unless the copy constructor received
        /// null.
        /// </summary>
        public ICommand CommandAd
        {
            get;
            set;
        }

        public ICommand FullMessageCommand
        {
            get;
            set;
        }

        /// <summary>
        /// The branch is chosen by the argument's content type, not this instance's. For Text,
        /// equality rests on ContentType, MessageType, SummaryMessage, FullMessage and Source,
        /// using ordinal string ==. For Object, it rests on Content.Equals plus the two type fields
        /// and Source, and a null Content on this instance gives false. Any other content type
        /// returns false.
        /// </summary>
        internal bool IsEqual(AgentAlertMessage message)
        {
            if (message == null)
                return false;

            if( message.contentType == MessageContentTypeEnum.Text)
            {
                return (message != null
                    && this.ContentType == message.ContentType
                    && this.MessageType == message.MessageType
                    && this.SummaryMessage == message.SummaryMessage
                    && this.FullMessage == message.FullMessage
                    && this.Source == message.Source);
            }
            else if(message.contentType == MessageContentTypeEnum.Object)
            {
                return (message != null
                    && this.Content != null
                    && this.Content.Equals(message.Content)
                    && this.ContentType == message.ContentType
                    && this.MessageType == message.MessageType
                    && this.Source == message.Source);
            }
            return false;
        }

        /// <summary>
        /// The boundary is inclusive. With a window of 60, a TimeStamp 60 seconds old gives true
        /// and one 61 seconds old gives false. A TimeStamp in the future yields negative seconds
        /// and so always gives true.
        /// </summary>
        internal bool IsIntoTimeWindow(uint timeWindow)
        {
            return (DateTime.Now.Subtract(this.TimeStamp).TotalSeconds <= timeWindow);
        }

        /// <summary>
        /// Bound to FullMessageCommand; the command parameter is ignored.
        /// </summary>
        private void ShowOrHideFullMessage(object parameter)
        {
            this.FullMessageIsShown = !FullMessageIsShown;
        }

        /// <summary>
        /// Does nothing when Action is null, so IsRead stays unchanged. Otherwise it first unchecks
        /// the PNR viewer's agent alert control and refreshes the alert headers, then runs the
        /// action. IsRead is set only after Action returns, so an exception from Action leaves the
        /// alert unread.
        /// </summary>
        private void InvokeCommandAd(object parameter)
        {
            if (this.Action != null)
            {
                PnrHelper.Instance.CurrentPnrViewerControl.AgentAlertControlIsChecked = false;
                AgentAlertsHelper.Instance.RefreshHeaders();
                this.Action.Invoke();
                this.IsRead = true;
            }
        }

        #region Utility Members

        /// <summary>
        /// Raised synchronously on the caller's thread. Every setter calls this even when the new
        /// value equals the old one, so bindings are refreshed on each assignment. The null check
        /// skips the call when there are no subscribers.
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            if (null != this.PropertyChanged)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion

    }
}
