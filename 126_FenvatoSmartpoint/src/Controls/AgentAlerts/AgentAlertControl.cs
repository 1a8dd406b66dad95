using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using Fenvato.Smartpoint.Helpers.AgentAlerts;

namespace Fenvato.Smartpoint.Controls.AgentAlerts
{
    /// <summary>
    /// The agent alert messages of a PNR viewer (from AgentAlertsHelper): a list of the messages'
    /// summaries, newest first. A timer hides the list again a while after it was shown.
    /// </summary>
    public class AgentAlertControl : UserControl
    {
        private readonly PnrViewerControl pnrViewer;
        private readonly ListBox list = new ListBox();
        private readonly DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(10) };

        public AgentAlertControl(PnrViewerControl pnrViewer)
        {
            this.pnrViewer = pnrViewer;
            this.MessageList = new ObservableCollection<AgentAlertMessage>();
            this.list.ItemsSource = this.MessageList;
            this.list.DisplayMemberPath = "SummaryMessage";
            this.Content = this.list;
            this.timer.Tick += (s, e) =>
            {
                this.StopTimer();
                this.Visibility = Visibility.Collapsed;
            };
        }

        /// <summary>The messages shown, newest first.</summary>
        public ObservableCollection<AgentAlertMessage> MessageList { get; private set; }

        /// <summary>Whether there are messages the agent has not read.</summary>
        public bool NewMessages
        {
            get { return this.MessageList.Any(m => !m.IsRead); }
        }

        /// <summary>Whether the messages are shown as a grid (several columns) rather than a list.</summary>
        public bool IsInGridView { get; set; }

        /// <summary>Width of the left panel the control lines up with.</summary>
        public double LeftPanelWidth
        {
            get { return this.Margin.Left; }
            set { this.Margin = new Thickness(value, this.Margin.Top, this.Margin.Right, this.Margin.Bottom); }
        }

        /// <summary>Reads the messages of AgentAlertsHelper again.</summary>
        public void RefreshMessages()
        {
            this.MessageList.Clear();
            foreach (AgentAlertMessage message in AgentAlertsHelper.Instance.MessagesCollection.OrderByDescending(m => m.TimeStamp))
            {
                this.MessageList.Add(message);
            }

            this.Visibility = this.MessageList.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>Shows the summaries again after the messages changed.</summary>
        public void RefreshHeaders()
        {
            CollectionViewSource.GetDefaultView(this.MessageList).Refresh();
        }

        /// <summary>Whether the timer that hides the messages again is running.</summary>
        public bool IsTimerEnabled
        {
            get { return this.timer.IsEnabled; }
        }

        /// <summary>Keeps the list no higher than the PNR viewer it is shown in.</summary>
        public void CheckAgentAlertSize()
        {
            if (this.pnrViewer != null && this.pnrViewer.ActualHeight > 0)
            {
                this.MaxHeight = this.pnrViewer.ActualHeight;
            }
        }

        /// <summary>Shows every message again as its summary (none opened in full).</summary>
        public void ResetFullViewMessages()
        {
            foreach (AgentAlertMessage message in this.MessageList)
            {
                message.FullMessageIsShown = false;
            }

            this.RefreshHeaders();
        }

        public void StartTimer()
        {
            this.timer.Start();
        }

        public void StopTimer()
        {
            this.timer.Stop();
        }
    }
}
