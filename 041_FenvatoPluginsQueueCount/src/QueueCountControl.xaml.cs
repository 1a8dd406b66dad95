/*
 * A WPF control that shows up to three queue labels with PNR counts, replays a colour-flash
 * animation, shows an error balloon that hides itself, and opens one hover popup listing a queue's
 * contents. Data goes in two steps: LoadQueuesPNRCounts or EmptyQueuesLabels fill the count and
 * text properties, then LoadQueuesLabels copies them onto the TextBlocks and RadioButtons, so that
 * call must come after. Both System.Timers timers raise Elapsed off the UI thread, so their
 * handlers go through Dispatcher.Invoke before touching controls. The popup, its timer and
 * intoPopup are shared by all three queue buttons.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Fenvato.TravelData;
using Fenvato.Smartpoint;
using System.Windows.Documents;
using Fenvato.DesktopHelper;
using System.Timers;
using System.Windows.Input;

namespace Fenvato.Plugins.QueueCount
{
    public partial class QueueCountControl
    {
        /// <summary>
        /// Kept for the hover popups, which read Categories from them when building a list; null
        /// until LoadQueuesPNRCounts runs.
        /// </summary>
        private QueueItem queueItem1;
        private QueueItem queueItem2;
        private QueueItem queueItem3;

        /// <summary>
        /// Cached popup lists, one per queue, reused across hovers; LoadQueuesData sets them to
        /// null so the next hover builds fresh lists.
        /// </summary>
        private QueueListScreen quickListPanel1;
        private QueueListScreen quickListPanel2;
        private QueueListScreen quickListPanel3;

        /// <summary>
        /// One balloon serves all three queue buttons; opening it for one button replaces the
        /// content shown for another.
        /// </summary>
        private SmartBalloon popup;
        private System.Timers.Timer popupTimer;
        /// <summary>
        /// True only while the pointer is inside the popup; OnPopupTimedEvent reads it to decide
        /// whether the popup stays open.
        /// </summary>
        private bool intoPopup;

        /// <summary>
        /// Hides the error balloon 4 seconds after LoadErrorMessage shows a message.
        /// </summary>
        private System.Timers.Timer balloonTimer;

        public QueueCountControl()
        {
            this.InitializeComponent();

            // Runs after InitializeComponent because LoadAnimations looks up brush resources with
            // FindResource; it also starts the storyboard, so the control flashes once when
            // created.
            this.LoadAnimations();

            this.InitializePopup();
            this.InitializeBalloonTimer();

            // Lets XAML bindings read this control's own properties such as the queue texts and
            // counts.
            this.DataContext = this;
        }

        public Storyboard Storyboard { get; set; }

        public string Queue1Text { get; set; }

        public string Queue2Text { get; set; }

        public string Queue3Text { get; set; }

        public int TotalPNRsQueue1 { get; set; }

        public int TotalPNRsQueue2 { get; set; }

        public int TotalPNRsQueue3 { get; set; }

        public ConnectionSetting ConnectionSettings { get; set; }

        public void RunPollingNotificationAnimations()
        {
            // Invoke blocks the calling thread until the UI thread has started the storyboard, so
            // a polling thread can call this directly.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                    new Action(() =>
                    {
                        Storyboard.Begin(this);
                    }));
        }

        /// <summary>
        /// A queue is shown only when its PCC is non-empty; with no ConnectionSettings all three
        /// PCCs stay empty and every label and button is hidden.
        /// </summary>
        internal void LoadQueuesLabels()
        {
            string defaultQueueCount = string.Empty;

            string pcc1 = defaultQueueCount;
            string pcc2 = defaultQueueCount;
            string pcc3 = defaultQueueCount;

            if (this.ConnectionSettings != null)
            {
                pcc1 = this.ConnectionSettings.PCC1;
                pcc2 = this.ConnectionSettings.PCC2;
                pcc3 = this.ConnectionSettings.PCC3;
            }

            this.LoadQueueLabel(pcc1, this.Queue1Label, this.Queue1Text, this.Queue1Button, this.TotalPNRsQueue1);
            this.LoadQueueLabel(pcc2, this.Queue2Label, this.Queue2Text, this.Queue2Button, this.TotalPNRsQueue2);
            this.LoadQueueLabel(pcc3, this.Queue3Label, this.Queue3Text, this.Queue3Button, this.TotalPNRsQueue3);
        }

        internal void LoadQueuesPNRCounts(ConnectionSetting userSettings, QueueItem item1, QueueItem item2, QueueItem item3)
        {
            this.queueItem1 = item1;
            this.queueItem2 = item2;
            this.queueItem3 = item3;

            // A missing queue item counts as zero PNRs.
            int countQueue1 = item1 != null ? item1.TotalPnrCount : 0;
            int countQueue2 = item2 != null ? item2.TotalPnrCount : 0;
            int countQueue3 = item3 != null ? item3.TotalPnrCount : 0;

            this.ConnectionSettings = userSettings;

            // userSettings must be non-null here, since its queue fields are read at once.
            string fullQueue1 = Helper.CodeQueue(this.ConnectionSettings.Queue1);
            string fullQueue2 = Helper.CodeQueue(this.ConnectionSettings.Queue2);
            string fullQueue3 = Helper.CodeQueue(this.ConnectionSettings.Queue3);

            this.LoadQueuesData(countQueue1, countQueue2, countQueue3, fullQueue1, fullQueue2, fullQueue3);
        }

        internal void LoadErrorMessage(string errorMessage)
        {
            // Clearing first means a null or empty message hides the balloon, which is how
            // OnBalloonTimedEvent dismisses it.
            this.ErrorMessage.Text = string.Empty;
            this.BalloonButton.Visibility = Visibility.Hidden;

            if (!String.IsNullOrEmpty(errorMessage))
            {
                this.ErrorMessage.Text = errorMessage;
                this.BalloonButton.Visibility = Visibility.Visible;

                this.balloonTimer.Start();
            }

            this.BalloonButton.UpdateLayout();
        }

        internal void EmptyQueuesLabels()
        {
            // Resets counts to 0 and texts to empty; the visible labels change only when
            // LoadQueuesLabels runs next.
            this.LoadQueuesData(0, 0, 0, string.Empty, string.Empty, string.Empty);
        }

        internal void HidePopup()
        {
            // Stopping the timer first keeps a pending tick from setting IsOpen back to intoPopup
            // after the popup is closed here.
            this.popupTimer.Stop();
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                    new Action(() =>
                    {
                        this.popup.IsOpen = false;
                    }));
        }        

        private void LoadQueuesData(int countQueue1, int countQueue2, int countQueue3, string queue1, string queue2, string queue3)
        {
            this.quickListPanel1 = null;
            this.quickListPanel2 = null;
            this.quickListPanel3 = null;

            // A negative count is ignored and the previous total kept; for example -1 leaves
            // TotalPNRsQueue1 unchanged, while 0 overwrites it.
            if (countQueue1 >= 0)
                this.TotalPNRsQueue1 = countQueue1;

            if (countQueue2 >= 0)
                this.TotalPNRsQueue2 = countQueue2;

            if (countQueue3 >= 0)
                this.TotalPNRsQueue3 = countQueue3;

            this.Queue1Text = queue1;
            this.Queue2Text = queue2;
            this.Queue3Text = queue3;
        }

        private void InitializePopup()
        {
            this.popup = new SmartBalloon();
            // Entering the popup marks it as in use; leaving starts the 2-second close countdown
            // only if the pointer had actually entered.
            this.popup.MouseEnter += new MouseEventHandler((e, q) =>
            {
                this.intoPopup = true;
            });
            this.popup.MouseLeave += new MouseEventHandler((e, q) =>
            {
                if (this.intoPopup)
                {
                    this.intoPopup = false;
                    this.popupTimer.Start();
                }
            });

            this.popupTimer = new System.Timers.Timer();
            this.popupTimer.Elapsed += new ElapsedEventHandler(OnPopupTimedEvent);
            this.popupTimer.Interval = 2000;
        }

        private void OnPopupTimedEvent(Object source, ElapsedEventArgs e)
        {
            // Stopped at once so the timer acts as a one-shot.
            this.popupTimer.Stop();
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                    new Action(() =>
                    {
                        // Closes the popup unless the pointer has gone back into it. Example:
                        // pointer leaves the button at t=0 and enters the popup at t=1.5 s; at t=2
                        // s intoPopup is true, so the popup stays open.
                        this.popup.IsOpen = this.intoPopup;
                    }));
        }

        private void InitializeBalloonTimer()
        {
            this.balloonTimer = new System.Timers.Timer();
            this.balloonTimer.Elapsed += new ElapsedEventHandler(OnBalloonTimedEvent);
            this.balloonTimer.Interval = 4000;
        }

        private void OnBalloonTimedEvent(Object source, ElapsedEventArgs e)
        {
            this.balloonTimer.Stop();
            // LoadErrorMessage touches controls, so it must run on the UI thread.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                    new Action(() =>
                    {
                        this.LoadErrorMessage(string.Empty);
                    }));
        }

        private void LoadAnimations()
        {
            this.Storyboard = new Storyboard();

            SolidColorBrush borderBackground = this.FindResource("BorderBackground") as SolidColorBrush;
            // Registering names lets SetTargetName find these brushes when Begin(this) uses the
            // control as the name scope.
            this.RegisterName("BorderBackground", borderBackground);

            LinearGradientBrush linearGradientBrush = (this.FindResource("QueueCountBrush") as LinearGradientBrush);
            // The QueueCountBrush gradient must have at least two stops; its first and second
            // stops are animated.
            this.RegisterName("QueueCountStartBrush", linearGradientBrush.GradientStops[0]);
            this.RegisterName("QueueCountEndBrush", linearGradientBrush.GradientStops[1]);

            // The border goes from its current colour to yellow and back; both gradient stops go
            // red to yellow and back. With AutoReverse and a 1-second duration, one run takes 2
            // seconds.
            ColorAnimation borderAnimation = GetAutoReverseColorAnimation(borderBackground.Color, Brushes.Yellow.Color);
            ColorAnimation startGradientStopAnimation = GetAutoReverseColorAnimation(Brushes.Red.Color, Brushes.Yellow.Color);
            ColorAnimation endGradientStopAnimation = GetAutoReverseColorAnimation(Brushes.Red.Color, Brushes.Yellow.Color);

            Storyboard.SetTargetName(borderAnimation, "BorderBackground");
            Storyboard.SetTargetProperty(borderAnimation, new PropertyPath(SolidColorBrush.ColorProperty));

            Storyboard.SetTargetName(startGradientStopAnimation, "QueueCountStartBrush");
            Storyboard.SetTargetProperty(startGradientStopAnimation, new PropertyPath(GradientStop.ColorProperty));

            Storyboard.SetTargetName(endGradientStopAnimation, "QueueCountEndBrush");
            Storyboard.SetTargetProperty(endGradientStopAnimation, new PropertyPath(GradientStop.ColorProperty));

            this.Storyboard.Children.Add(borderAnimation);
            this.Storyboard.Children.Add(startGradientStopAnimation);
            this.Storyboard.Children.Add(endGradientStopAnimation);

            this.Storyboard.Begin(this);
        }

        private ColorAnimation GetAutoReverseColorAnimation(Color fromColor, Color toColor)
        {
            return new ColorAnimation
            {
                AutoReverse = true,
                From = fromColor,
                To = toColor,
                Duration = TimeSpan.FromSeconds(1),
            };
        }

        private void LoadQueueLabel(string pcc, TextBlock queueTextBlock, string queueCode, RadioButton queueButton, int totalPNRsQueue)
        {
            // An empty PCC hides both the label and the count button for that queue.
            if (!string.IsNullOrEmpty(pcc))
            {
                queueTextBlock.Text = queueCode;
                queueButton.Content = totalPNRsQueue;

                queueTextBlock.Visibility = Visibility.Visible;

                // The count button appears only for a positive count; a configured queue with 0
                // PNRs shows its label but no button.
                if (totalPNRsQueue > 0)
                {
                    queueButton.Visibility = Visibility.Visible;
                }
                else
                {
                    queueButton.Visibility = Visibility.Hidden;
                }

                queueTextBlock.UpdateLayout();
            }
            else
            {
                queueTextBlock.Visibility = Visibility.Hidden;
                queueButton.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// quickListPanel is passed by ref so a newly built list is written back into the matching
        /// cache field.
        /// </summary>
        private void LoadQuickListPanel(object sender, MouseEventArgs e, ref QueueListScreen quickListPanel, QueueItem queueItem, int queueNumber, string pcc)
        {
            SmartTerminalWindow smartTerminalWindow = Window.GetWindow((UIElement)sender) as SmartTerminalWindow;
            // Focuses the hosting SmartTerminalWindow before the popup opens.
            smartTerminalWindow.Focus();

            // The cached list is rebuilt when missing or when its queue number or PCC no longer
            // match the settings; queueItem must be non-null for a rebuild, since its Categories
            // are read.
            if (quickListPanel == null || quickListPanel.QueueNumber != queueNumber || quickListPanel.Pcc != pcc)
            {
                quickListPanel = Helper.GetQueueListScreen(queueNumber, pcc, null, null, true, queueItem.Categories);
            }

            this.ActivatePopup(sender, e, quickListPanel);
        }

        private void ActivatePopup(object sender, MouseEventArgs e, QueueListScreen panel)
        {
            FlowDocument document = new FlowDocument();
            // Cleared so the popup stays open on a timer tick only if the pointer enters it after
            // this opening.
            this.intoPopup = false;

            if (panel != null)
            {
                document.Blocks.Add(panel);
                // Size limits keep the list small; the reader scrolls instead of paging, and its
                // MaxHeight of 310 leaves room around the 300-high page.
                document.MaxPageHeight = 300;
                document.MaxPageWidth = 250;
                document.FontSize = 9;

                FlowDocumentReader viewer = new FlowDocumentReader();
                viewer.ViewingMode = FlowDocumentReaderViewingMode.Scroll;
                viewer.Zoom = 150;
                viewer.Document = document;
                viewer.IsFindEnabled = false;
                viewer.MaxHeight = 310;
                Brush flowReaderBackgroundBrush = this.FindResource("ScreenBackground") as Brush;
                if (flowReaderBackgroundBrush != null)
                {
                    viewer.Background = flowReaderBackgroundBrush;
                }

                LoadPopup(sender, viewer);
            }
            else
            {
                // With no panel, a plain "NO RESULTS" text is shown in the same popup.
                TextBlock noResultsTextBlock = new TextBlock();
                noResultsTextBlock.Text = "NO RESULTS";
                noResultsTextBlock.Foreground = Brushes.WhiteSmoke;

                LoadPopup(sender, noResultsTextBlock);
            }
        }

        private void LoadPopup(object sender, object content)
        {
            Brush flowReaderBackgroundBrush = this.FindResource("ScreenBackground") as Brush;
            if (flowReaderBackgroundBrush != null)
            {
                this.popup.Background = flowReaderBackgroundBrush;
            }

            // Closing before swapping content and PlacementTarget makes the reopen place the popup
            // at the new button. Closing is left to the popup timer and HidePopup.
            this.popup.IsOpen = false;
            this.popup.Content = content;
            this.popup.PlacementTarget = sender as UIElement;
            this.popup.StaysOpen = true;
            this.popup.IsOpen = true;
        }

        private void QCAButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Executes the routed command with this control as target, so a handler higher in the
            // tree can handle it; the refresh and options buttons work the same way.
            QueueCommand.QCA.Execute(null, this);
        }

        private void Queue1Button_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The queue setting must parse as an integer; otherwise int.Parse throws
            // FormatException and no sign-in happens.
            Helper.QueueSignIn(int.Parse(this.ConnectionSettings.Queue1), this.ConnectionSettings.PCC1);
        }

        private void Queue2Button_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Helper.QueueSignIn(int.Parse(this.ConnectionSettings.Queue2), this.ConnectionSettings.PCC2);
        }

        private void Queue3Button_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Helper.QueueSignIn(int.Parse(this.ConnectionSettings.Queue3), this.ConnectionSettings.PCC3);
        }

        private void RefreshButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            QueueCommand.LoadQueues.Execute(null, this);
        }

        private void OptionsButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            QueueCommand.SetupQueues.Execute(null, this);
        }

        private void Queue1Button_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                // The handler detaches itself while it works and reattaches in finally, so another
                // MouseEnter raised while the list is built does not run it again; exceptions are
                // rethrown unchanged.
                this.Queue1Button.MouseEnter -= new MouseEventHandler(Queue1Button_MouseEnter);
                // Stops any pending close so a countdown started by leaving another button cannot
                // hide the popup about to open.
                this.popupTimer.Stop();

                LoadQuickListPanel(sender, e, ref quickListPanel1, queueItem1, int.Parse(this.ConnectionSettings.Queue1),
                    this.ConnectionSettings.PCC1);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                this.Queue1Button.MouseEnter += new MouseEventHandler(Queue1Button_MouseEnter);
            }
        }

        private void Queue2Button_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                this.Queue2Button.MouseEnter -= new MouseEventHandler(Queue2Button_MouseEnter);
                this.popupTimer.Stop();

                LoadQuickListPanel(sender, e, ref quickListPanel2, queueItem2, int.Parse(this.ConnectionSettings.Queue2),
                    this.ConnectionSettings.PCC2);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                this.Queue2Button.MouseEnter += new MouseEventHandler(Queue2Button_MouseEnter);
            }
        }

        private void Queue3Button_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                this.Queue3Button.MouseEnter -= new MouseEventHandler(Queue3Button_MouseEnter);
                this.popupTimer.Stop();

                LoadQuickListPanel(sender, e, ref quickListPanel3, queueItem3, int.Parse(this.ConnectionSettings.Queue3),
                    this.ConnectionSettings.PCC3);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                this.Queue3Button.MouseEnter += new MouseEventHandler(Queue3Button_MouseEnter);
            }
        }

        private void QueueButton_MouseLeave(object sender, MouseEventArgs e)
        {
            this.intoPopup = false;
            // Leaving a queue button starts a 2-second countdown; if the pointer enters the popup
            // before it ends, the popup stays open.
            this.popupTimer.Start();
        }
    }
}
