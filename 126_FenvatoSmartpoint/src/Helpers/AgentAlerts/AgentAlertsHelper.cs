/*
 * Keeps one shared, newest-first list of agent alert messages and pushes it to every terminal
 * window's alert panel. Messages arrive through PushMessage, which converts them to
 * AgentAlertMessage, drops duplicates that are still inside the time window, groups recent quick
 * tips, trims the list to the history limit, reorders recent entries by priority, rebuilds the
 * category filters and then refreshes or creates each window's AgentAlertControl. Other methods
 * remove messages by source, by lifetime or one at a time, and then refresh the windows. Focus
 * handlers, wired in the constructor and for each new window, make sure a focused window has an
 * alert control.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Timers;
using System.Windows;
using Newtonsoft.Json;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.Interfaces;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Controls.AgentAlerts;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.Smartpoint.Helpers.SmartAlerts;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Properties;


namespace Fenvato.Smartpoint.Helpers.AgentAlerts
{
    using SmartpointUserControl = Fenvato.Smartpoint.Controls.SmartpointUserControl;
    /// <summary>
    /// Singleton view model. PushMessage and ClearMessages change the list under the shared lock;
    /// the other delete methods change it without that lock.
    /// </summary>
    public class AgentAlertsHelper : SimpleViewModelBase
    {
        /// <summary>
        /// Shared newest-first message list; index 0 is the top of the alert panel.
        /// </summary>
        private ObservableCollection<AgentAlertMessage> messagesCollection = new ObservableCollection<AgentAlertMessage>();
        /// <summary>
        /// Category filter list. It stays null until the first RefreshFilters call.
        /// </summary>
        private ObservableCollection<string> filterCollection;

        /// <summary>
        /// Private so that the static field below is the only instance. It hooks focus on the
        /// windows that already exist and subscribes to window creation so that later windows are
        /// hooked too.
        /// </summary>
        private AgentAlertsHelper()
        {
            foreach (ISmartpointWindow w in UIHelper.Instance.SmartpointWindows)
            {
                // register all standalone windows
                w.GotFocus += CurrentSmartpointUserControl_GotFocus;
            }

            // check for new opened TE windows
            UIHelper.Instance.OnCreateSmartpointWindow += Instance_OnCreateSmartpointWindow;
        }

        #region Properties

        /// <summary>
        /// Static fields initialize in textual order, so this constructor runs while the whitelist
        /// below is still null; the constructor doesn't read it.
        /// </summary>
        private static readonly AgentAlertsHelper AgentAlertHelper = new AgentAlertsHelper();
        /// <summary>
        /// Shared by PushMessage and ClearMessages so that a push and a clear never interleave.
        /// </summary>
        private static readonly object padlock = new object();

        // adding every module that wants to send alerts to the Agent Alerter, even if his messages maybe filtered
        private static readonly Collection<string> AgentAlertWhiteList = new Collection<string>()
        {
            Loc.Get("SMARTPOINT740"),
            Loc.Get("SMARTPOINT763"),
            Loc.Get("SMARTPOINT742"),
            Loc.Get("SMARTPOINT770"),
            Loc.Get("SMARTPOINT777"),
            Loc.Get("SMARTPOINT2247"),
            Loc.Get("SMARTPOINT786"),
            Loc.Get("SMARTPOINT787"),
            Loc.Get("SMARTPOINT795"),
            Loc.Get("SMARTPOINT797"),
            Loc.Get("SMARTPOINT803"),
            Loc.Get("SMARTPOINT805"),
            Loc.Get("SMARTPOINT807"),
            Loc.Get("SMARTPOINT809"),
            Loc.Get("SMARTPOINT814"),
            Loc.Get("SMARTPOINT817"),
            Loc.Get("SMARTPOINT819"),
            Loc.Get("SMARTPOINT821"),
            Loc.Get("SMARTPOINT828"),
            Loc.Get("SMARTPOINT841"),
            Loc.Get("SMARTPOINT844"),
            Loc.Get("SMARTPOINT855"),
            Loc.Get("SMARTPOINT858"),
            Loc.Get("SMARTPOINT861"),
            Loc.Get("SMARTPOINT863"),
            Loc.Get("SMARTPOINT865"),
            Loc.Get("SMARTPOINT887"),
            Loc.Get("SMARTPOINT894"),
            Loc.Get("SMARTPOINT898"),
            Loc.Get("SMARTPOINT902"),
            Loc.Get("SMARTPOINT955"),
            Loc.Get("SMARTPOINT1008"),
            Loc.Get("SMARTPOINT1016"),
            Loc.Get("SMARTPOINT1026"),
            Loc.Get("SMARTPOINT1030"),
            Loc.Get("SMARTPOINT1032"),
            Loc.Get("SMARTPOINT1072"),
            Loc.Get("SMARTPOINT1076"),
            Loc.Get("SMARTPOINT1106"),
            Loc.Get("SMARTPOINT1135"),
            Loc.Get("SMARTPOINT1149"),
            Loc.Get("SMARTPOINT1151"),
            Loc.Get("SMARTPOINT1180"),
            Loc.Get("SMARTPOINT1196"),
            Loc.Get("SMARTPOINT1222"),
            Loc.Get("SMARTPOINT1227"),
            Loc.Get("SMARTPOINT1237"),
            Loc.Get("SMARTPOINT1243"),
            Loc.Get("SMARTPOINT1275"),
            Loc.Get("SMARTPOINT1335"),
            Loc.Get("SMARTPOINT787"),
            Loc.Get("SMARTPOINT768"),
            Loc.Get("SMARTPOINT1371"),
            Loc.Get("SMARTPOINT1374"),
            Loc.Get("SMARTPOINT1376"),
            Loc.Get("SMARTPOINT1400"),
        };

        #endregion

        #region Methods

        #region Static

        public static AgentAlertsHelper Instance
        {
            get
            {
                return AgentAlertHelper;
            }
        }

        #endregion

        #region Public

        public ObservableCollection<AgentAlertMessage> MessagesCollection
        {
            get
            {
                return this.messagesCollection;
            }

            // Replacing the collection raises a property change; code holding the old instance
            // keeps the old list.
            internal set
            {
                this.messagesCollection = value;
                this.OnPropertyChanged(Loc.Get("SMARTPOINT1966"));
            }
        }

        public ObservableCollection<string> FilterCollection
        {
            get
            {
                return filterCollection;
            }
            private set
            {
                filterCollection = value;
            }
        }

        /// <summary>
        /// A null message is ignored. Otherwise the list overload runs with a one-element list.
        /// </summary>
        public void PushMessage(IMessage message, bool clearMessagesBefore, bool showPopup = false)
        {
            if (message != null)
            {
                this.PushMessage(new List<IMessage> { message }, clearMessagesBefore, showPopup);
            }
        }

        /// <summary>
        /// Runs under the lock. A null or empty list only logs a warning; nothing is cleared or
        /// refreshed.
        /// </summary>
        public void PushMessage(List<IMessage> messages, bool clearMessagesBefore, bool showPopup = false)
        {
            lock (padlock)
            {
                Tracing.LogInformation(Loc.Get("SMARTPOINT1991"));
                if (messages != null && messages.Any())
                {
                    var list = new List<AgentAlertMessage>();
                    // Only AgentAlertMessage instances are kept as they are, and SmartAlertMessage
                    // instances are wrapped; any other IMessage is dropped.
                    foreach (var m in messages)
                    {
                        if (m is AgentAlertMessage) list.Add(m as AgentAlertMessage);
                        if (m is SmartAlertMessage)
                        {
                            var message = new AgentAlertMessage(m);
                            list.Add(message);
                        }

                    }
                    // The clear happens after conversion but before validation, so cleared
                    // messages can't count as duplicates of the new ones.
                    if (clearMessagesBefore)
                    {
                        this.messagesCollection.Clear();
                        Tracing.LogInformation(Loc.Get("SMARTPOINT2078"));
                    }

                    list.ForEach(m =>
                    {
                        // A duplicate still inside the time window is not added; instead the alert
                        // toggle is switched on, so the existing entry is shown again.
                        if (IsValidMessage(m))
                        {
                            Tracing.LogInformation(Loc.Get("SMARTPOINT2198"));

                            // Quick tips are merged into one group entry. A new tip joins a group
                            // only if that group's timestamp is within TimeToPriorize seconds of
                            // now.
                            if (m.ContentType == MessageContentTypeEnum.QuickTips)
                            {
                                // FirstOrDefault takes the topmost qualifying quick tip, and that
                                // entry becomes the group.
                                var last =
                                    MessagesCollection.FirstOrDefault(
                                        x =>
                                            x.ContentType == MessageContentTypeEnum.QuickTips &&
                                            x.TimeStamp >
                                            DateTime.Now.Subtract(new TimeSpan(0, 0, 0,
                                                Fenvato.Smartpoint.Properties.Settings.Default.TimeToPriorize)));
                                if (last != null)
                                {
                                    // The group is marked unread, the new tip goes first in its
                                    // sub-messages, and only two sub-messages are kept. For
                                    // example, [B, A] plus C gives [C, B, A], and trimming leaves
                                    // [C, B]. The group is then moved to the top.
                                    last.IsRead = false;
                                    last.SubMesssages.Insert(0, m);
                                    if (last.SubMesssages.Count > 2) last.SubMesssages.Remove(last.SubMesssages.Last());
                                    var rem = this.messagesCollection.Remove(last);
                                    this.messagesCollection.Insert(0, last);
                                }
                                else
                                {
                                    // With no recent group, the older quick-tip entry is removed,
                                    // so the list holds at most one quick-tip entry. The new tip
                                    // then starts a group that contains itself.
                                    var remp = this.messagesCollection.FirstOrDefault(x => x.ContentType == MessageContentTypeEnum.QuickTips);
                                    if (remp != null)
                                    {
                                        this.messagesCollection.Remove(remp);
                                    }
                                    m.SubMesssages = new List<IMessage>();
                                    m.SubMesssages.Add(m);
                                    this.messagesCollection.Insert(0, m);
                                }
                            }
                            else
                            {
                                this.messagesCollection.Insert(0, m);
                            }

                            // Checked after each insert, so at most one entry, the oldest at the
                            // bottom, is dropped per message. The list stays at MaxMessageHistory.
                            if (this.messagesCollection.Count > Fenvato.Smartpoint.Properties.Settings.Default.MaxMessageHistory)
                            {
                                Tracing.LogInformation(Loc.Get("SMARTPOINT2268"));
                                this.messagesCollection.Remove(this.messagesCollection.Last());
                            }
                        }
                        else
                        {
                            Tracing.LogWarning(Loc.Get("SMARTPOINT2347"));
                            AgentAlertVisibility(true);
                        }
                    });

                    // Reordering runs before the filters and windows are refreshed, so the panels
                    // show the final order.
                    MessagePrioritization();

                    RefreshFilters();

                    this.DisplayMessages(showPopup);
                }
                else
                {
                    Tracing.LogWarning(Loc.Get("SMARTPOINT2430"));
                }
            }
        }

        /// <summary>
        /// Shares the lock with PushMessage. It only logs when something was actually removed.
        /// </summary>
        internal void ClearMessages()
        {
            lock (padlock)
            {
                if (this.MessagesCollection.Any())
                {
                    this.MessagesCollection.Clear();
                    Tracing.LogInformation(Loc.Get("SMARTPOINT2078"));
                }
            }
        }

        public bool HasMessages()
        {
            bool hasMessage = this.messagesCollection.Any();

            return hasMessage;
        }

        /// <summary>
        /// Builds a new collection without the given source through the internal setter, then
        /// refreshes the filters and the panels. The string comparison uses !=, so messages with a
        /// null source are kept unless source is null.
        /// </summary>
        public void DeleteMessageFromPlugin(string source)
        {
            MessagesCollection = new ObservableCollection<AgentAlertMessage>(MessagesCollection.Where(x => x.Source != source));
            RefreshFilters();
            RefreshAllWindows();
        }

        /// <summary>
        /// The Remove result is not checked; the windows are refreshed even when the message wasn't
        /// in the list.
        /// </summary>
        public void DeleteMessageFromList(AgentAlertMessage message)
        {
            var rem = this.MessagesCollection.Remove(message);
            RefreshAllWindows();
        }

        /// <summary>
        /// Windows whose PnR viewer has no alert control yet are skipped, not created.
        /// </summary>
        internal void RefreshHeaders()
        {
            UIHelper.Instance.SmartTerminalWindows.ToList().ForEach(w => { if (w.SmartpointUserControl.PnrViewerControl.AgentAlerts != null) w.SmartpointUserControl.PnrViewerControl.AgentAlerts.RefreshHeaders(); });
        }



        /// <summary>
        /// Removes messages of one source whose LifeTime is already in the past. Messages with a
        /// null Source never match. When nothing has expired, the windows are not refreshed.
        /// </summary>
        internal void DeleteMessagesFromSourceAfterTheirLifeTime(string source)
        {
            if (MessagesCollection == null)
            {
                return;
            }
            if (!MessagesCollection.Any())
            {
                return;
            }
            List<AgentAlertMessage> groupMessages = MessagesCollection.Where(x => x.Source != null && x.Source.Equals(source)).ToList();
            List<AgentAlertMessage> lifeTimeExpired = groupMessages.Where(x => x.LifeTime < DateTime.Now).ToList();
            if (!lifeTimeExpired.Any())
            {
                return;
            }
            foreach (AgentAlertMessage message in lifeTimeExpired)
            {
                var rem = MessagesCollection.Remove(message);
            }
            RefreshAllWindows();
        }

        /// <summary>
        /// Runs synchronously on the current terminal control's dispatcher. The first call builds
        /// SHOWALL plus each distinct non-empty category; later calls add new categories and drop
        /// the ones no longer used.
        /// </summary>
        private void RefreshFilters()
        {
            UIHelper.Instance.CurrentTEControl.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
            {
                if (this.FilterCollection == null)
                {
                    this.FilterCollection = new ObservableCollection<string>();
                    this.FilterCollection.Add(Resources.SHOWALL);
                    IEnumerable<string> actualFilters =
                        this.MessagesCollection.Select(x => x.Category)
                            .Distinct();
                    foreach (var a in actualFilters)
                    {
                        if ((!this.FilterCollection.Contains(a)) && (!string.IsNullOrEmpty(a)))
                        {
                            this.FilterCollection.Add(a);
                        }
                    }
                }
                else
                {
                    IEnumerable<string> actualFilters =
                        this.MessagesCollection.Select(x => x.Category)
                            .Distinct();
                    foreach (var filter in actualFilters)
                    {
                        if ((!this.FilterCollection.Contains(filter)) && (!string.IsNullOrEmpty(filter)))
                        {
                            this.FilterCollection.Add(filter);
                        }
                    }
                    // Example: filters [SHOWALL, A, B] and message categories [A, C]. C is added
                    // first; Except then yields SHOWALL and B, and only B is removed, giving
                    // [SHOWALL, A, C].
                    ObservableCollection<string> unknown = new ObservableCollection<string>(this.FilterCollection.Except(actualFilters));
                    foreach (var unused in unknown)
                    {
                        if (unused != Resources.SHOWALL)
                        {
                            this.FilterCollection.Remove(unused); //remove filters, with there are no messages
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// Refreshes only the windows whose viewer already has an alert control; DisplayMessages is
        /// the path that creates missing ones.
        /// </summary>
        public void RefreshAllWindows()
        {
            UIHelper.Instance.SmartTerminalWindows.ToList().ForEach(w => { if (w.SmartpointUserControl.PnrViewerControl.AgentAlerts != null) w.SmartpointUserControl.PnrViewerControl.AgentAlerts.RefreshMessages(); });
        }

        #endregion

        #region Private

        /// <summary>
        /// A message is rejected only when an equal message already exists and at least one such
        /// match reports being within the TimeWindow setting. Equal messages outside that window
        /// don't block it.
        /// </summary>
        private bool IsValidMessage(AgentAlertMessage message)
        {
            var foundDuplicated = messagesCollection.Where(m => m.IsEqual(message)).ToList();
            return !foundDuplicated.Any() || !foundDuplicated.Any(m => m.IsIntoTimeWindow(Settings.Default.TimeWindow));

        }

        /// <summary>
        /// Expired messages of one fixed source are removed first, so they are never redrawn. Then
        /// every terminal window is refreshed, and a missing alert control is created on the spot.
        /// </summary>
        private void DisplayMessages(bool showPopup)
        {
            DeleteMessagesFromSourceAfterTheirLifeTime(Loc.Get("SMARTPOINT768"));
            
            // send messages to all smartpointWindows with a TE control in it
            UIHelper.Instance.SmartTerminalWindows.ToList().ForEach((w) =>
            {
                if (w.SmartpointUserControl.PnrViewerControl.AgentAlerts != null)
                {
                    w.SmartpointUserControl.PnrViewerControl.AgentAlerts.RefreshMessages();
                }
                else
                {
                    w.SmartpointUserControl.PnrViewerControl.AgentAlerts = new AgentAlertControl(w.SmartpointUserControl.PnrViewerControl);
                    w.SmartpointUserControl.PnrViewerControl.AgentAlerts.RefreshMessages();
                }

                // With showPopup set, a popup is requested for each terminal window, not only the
                // current one.
                if (showPopup) UIHelper.Instance.ShowAdsPopup(w.SmartpointUserControl.PnrViewerControl.AgentAlerts);
            });

            // The toggle is switched on only when a popup was asked for and the current popup
            // isn't closing; otherwise it is switched off.
            AgentAlertVisibility(!UIHelper.Instance.IsCurrentPopupBeingClosed() && showPopup);
        }

        /// <summary>
        /// Does nothing while the current PnR viewer is hidden. Otherwise it sets the alert toggle
        /// on the viewer held by PnrHelper.
        /// </summary>
        private void AgentAlertVisibility(bool showPopup)
        {
            if (!UIHelper.Instance.CurrentPnrViewerControl.SmartpointUserControl.IsPnrViewerVisible)
                return;
            PnrHelper.Instance.CurrentPnrViewerControl.AgentAlertControlIsChecked = showPopup;
        }

        /// <summary>
        /// Reorders only messages newer than TimeToPriorize seconds, and only when there are at
        /// least two of them. Older messages stay below the reordered block.
        /// </summary>
        private void MessagePrioritization()
        {
            var result = MessagesCollection.Where(x =>
            {
                return x.TimeStamp > DateTime.Now.Subtract(new TimeSpan(0, 0, 0, Fenvato.Smartpoint.Properties.Settings.Default.TimeToPriorize));
            }).ToList();
            if (result.Count < 2) return;

            //we have to create a new List so the WhiteList Collection is not modified
            var WhiteListed = result.Where(x => AgentAlertWhiteList.Contains(x.Source)).ToList();

            // LINQ OrderBy is stable, so the first timestamp sort survives as the last
            // tie-breaker. Each boolean key sorts false before true, and Reverse then puts Red
            // first, followed by Orange, Gold, Blue, BlackAndWhite, Domestic, Informative and
            // MultiVersion, with other priorities last and newer messages first within a group.
            // Example: Blue at t1, Red at t2, Blue at t3 gives Red, Blue t3, Blue t1.
            var orderList = result.OrderBy(x => x.TimeStamp)
                .OrderBy(x => x.Priority == PriorityTypeEnum.Red)
                .ThenBy(x => x.Priority == PriorityTypeEnum.Orange)
                .ThenBy(x => x.Priority == PriorityTypeEnum.Gold)
                .ThenBy(x => x.Priority == PriorityTypeEnum.Blue)
                .ThenBy(x => x.Priority == PriorityTypeEnum.BlackAndWhite)
                .ThenBy(x => x.Priority == PriorityTypeEnum.Domestic)
                .ThenBy(x => x.Priority == PriorityTypeEnum.Informative)
                .ThenBy(x => x.Priority == PriorityTypeEnum.MultiVersion)
                .Reverse()
                .ToList();

            // Each item is removed and then reinserted at indices 0 to n-1 on the dispatcher, so
            // the recent block ends up at the top. Dispatcher.Invoke is synchronous, so i still
            // holds the intended value when each insert runs.
            foreach (var item in orderList)
            {
                var s = UIHelper.Instance.CurrentTEControl.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() => MessagesCollection.Remove(item)));
            }

            for (int i = 0; i <= orderList.Count - 1; i++)
            {
                var o =
                UIHelper.Instance.CurrentTEControl.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() => MessagesCollection.Insert(i, orderList[i])));
            }
        }

        /// <summary>
        /// For terminal windows the handler goes on the embedded user control; for other windows it
        /// goes on the window itself. Senders of neither type are ignored.
        /// </summary>
        private void Instance_OnCreateSmartpointWindow(object sender, EventArgs e)
        {
            if (sender is ISmartTerminalWindow)
            {
                var te = sender as ISmartTerminalWindow;
                if (te != null) te.SmartpointUserControl.GotFocus += CurrentSmartpointUserControl_GotFocus;
            }
            else
            {
                var w = sender as ISmartpointWindow;
                if (w != null) w.GotFocus += CurrentSmartpointUserControl_GotFocus;
            }
        }

        /// <summary>
        /// Static handler, so it doesn't depend on the instance. A window sender is resolved
        /// through its Content to the user control; any other sender is cast directly, and a failed
        /// cast does nothing.
        /// </summary>
        private static void CurrentSmartpointUserControl_GotFocus(object sender, RoutedEventArgs e)
        {
            // it could be user control or unifiedx window, anyways cast to both possibilities
            var unified = sender as ISmartpointWindow;

            SmartpointUserControl spwindow = null;
            if (unified != null)
            {
                spwindow = unified.Content as SmartpointUserControl;
            }
            else
            {
                spwindow = sender as SmartpointUserControl;
            }

            if (spwindow != null)
            {
                // Creates the alert control lazily, with the toggle off, for a window that never
                // received messages.
                if (spwindow.PnrViewerControl.AgentAlerts == null)
                {
                    spwindow.PnrViewerControl.AgentAlerts = new AgentAlertControl(spwindow.PnrViewerControl);
                    spwindow.PnrViewerControl.AgentAlertControlIsChecked = false;
                }
                // All returns true for an empty list, so a control with no messages also switches
                // its toggle off.
                if (spwindow.PnrViewerControl.AgentAlerts.MessageList.All(x => x.IsRead)) spwindow.PnrViewerControl.AgentAlertControlIsChecked = false;
            }
        }

        /// <summary>
        /// Uses string ==, so it is an exact, case-sensitive match, and a null source matches
        /// messages whose Source is null.
        /// </summary>
        public bool CheckIfMessageSourceExistInCollection(string source)
        {
            return MessagesCollection.Any(x => x.Source == source);
        }

        #endregion

        #endregion
    }
}
