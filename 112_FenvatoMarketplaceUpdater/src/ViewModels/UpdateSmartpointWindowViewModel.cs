/*
 * Drives the core update dialog. A window passes itself to Update, which builds a BackgroundWorker
 * on the UI dispatcher; its DoWork runs InstallPendingUpdates, and its completion handler sets the
 * window's DialogResult and closes the window. Helper must be assigned first, because it supplies
 * the pending updates, sets UpdateCount and the progress total, and performs every install.
 * CurrentUpdate and UpdatesState copy their values into the shared ProgressbarViewModel, so the
 * bound bar and its state text follow the install loop. One lazily created Instance is exposed for
 * sharing between views.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Fenvato.Marketplace.Updater.Enums;
using Fenvato.Marketplace.Updater.Helpers;
using Fenvato.Marketplace.Updater.Properties;

namespace Fenvato.Marketplace.Updater.ViewModels
{
    internal class UpdateSmartpointWindowViewModel : ViewModelBase
    {
        #region Fields

        private static UpdateSmartpointWindowViewModel instance;
        private ProgressbarViewModel progress;
        private SmartpointUpdatesState updatesState;
        private CoreUpdaterHelper helper;
        private int updateCount;
        private int currentUpdate;
        private string processResult;

        /// <summary>
        /// Created by Update and used by the install loop to report progress and request
        /// cancellation; InstallPendingUpdates installs nothing while it is null.
        /// </summary>
        internal BackgroundWorker windowWorker;
        

        #endregion

        #region Constructor

        public UpdateSmartpointWindowViewModel()
        {
            // Assigns the field rather than the property, because the UpdatesState setter writes
            // Progress.State and Progress is not created until the next statement.
            updatesState = SmartpointUpdatesState.Pending;
            Progress = new ProgressbarViewModel
            {
                Title = Resources.SMARTPOINT_UPDATES_PROMPT
            };
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the singleton instance for the installer view model
        /// </summary>
        public static UpdateSmartpointWindowViewModel Instance
        {
            get
            {
                if (instance == null)
                {
                    // Created on first access; later reads return the same object, so its state
                    // carries over between uses.
                    instance = new UpdateSmartpointWindowViewModel();
                }

                return instance;
            }
        }

        /// <summary>
        /// Gets or sets the progress bar view model
        /// </summary>
        public ProgressbarViewModel Progress
        {
            get
            {
                return progress;
            }

            set
            {
                progress = value;
                OnPropertyChanged("Progress");
            }
        }

        /// <summary>
        /// Gets or sets InstallerHelper object
        /// </summary>
        public CoreUpdaterHelper Helper
        {
            get
            {
                return helper;
            }

            set
            {
                // A null helper is ignored, which keeps the previous helper and its counts.
                if (value != null)
                {
                    helper = value;
                    if (helper != null)
                    {
                        // For example, three pending updates give an UpdateCount of 3 and a bar
                        // total of 3, against which CurrentUpdate is drawn.
                        UpdateCount = helper.PendingSmartpointUpdates.Count();
                        Progress.Total = UpdateCount;
                    }

                    OnPropertyChanged("InstallerHelper");
                    OnPropertyChanged("CanPostpone");
                }
            }
        }

        public int UpdateCount
        {
            get
            {
                return updateCount;
            }

            set
            {
                updateCount = value;
                OnPropertyChanged("UpdateCount");
            }
        }

        public int CurrentUpdate
        {
            get
            {
                return currentUpdate;
            }

            set
            {
                currentUpdate = value;
                // Copies the count onto the bar, so Progress must already be set;
                // InstallPendingUpdates increments this once per update, before installing that
                // update.
                Progress.CurrentValue = value;
                OnPropertyChanged("CurrentUpdate");
            }
        }

        internal string ProcessResult
        {
            get
            {
                return processResult;
            }

            set
            {
                // Null is ignored, so a run that ends without a message leaves any earlier result
                // in place.
                if (value != null)
                {
                    processResult = value;
                    OnPropertyChanged("ProcessResult");
                }
            }
        }

        internal ObservableCollection<SmartpointUpdateInfo> AvailableSmartpointUpdates
        {
            get
            {
                // Builds a new collection on every read, so changes to the returned collection do
                // not reach the helper; reading it before Helper is assigned throws.
                return new ObservableCollection<SmartpointUpdateInfo>(helper.PendingSmartpointUpdates);
            }
        }

        /// <summary>
        /// Gets or sets the state of the pr pending updates
        /// </summary>
        internal SmartpointUpdatesState UpdatesState
        {
            get
            {
                return updatesState;
            }

            set
            {
                updatesState = value;
                // Keeps the progress bar's state text in step with the state, using the mapping in
                // ConvertStateToString.
                Progress.State = ConvertStateToString(value);
                OnPropertyChanged("UpdatesState");

            }
        }

        internal ICommand UpdateCommand
        {
            get { return updateCommand ?? (updateCommand = new RelayCommand(a => { Update(a); })); }
        }
        #endregion

        #region Public Methods

        internal void Update(object param)
        {
            // The command parameter must be the window to close afterwards; a null parameter does
            // nothing.
            Window myWindow = (Window)param;
            if (myWindow != null)
            {
                // Invoke runs this setup synchronously on the UI thread at idle priority, so the
                // worker is started from that thread and its completion handler runs there as
                // well, where the window may be touched.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Action(() =>
               {
                   windowWorker = new BackgroundWorker();
                   windowWorker.WorkerSupportsCancellation = true;
                   windowWorker.WorkerReportsProgress = true;
                   windowWorker.DoWork += worker_DoWork;
                   windowWorker.ProgressChanged += worker_ProgressChanged;
                   windowWorker.RunWorkerCompleted += (s, e) =>
                   {
                       // An exception from DoWork arrives here, including the one thrown after a
                       // failed install cancels the worker. Its message becomes ProcessResult and
                       // the state becomes Failed, shown for two seconds before the window closes.
                       if (e.Error != null)
                       {
                           ProcessResult = e.Error.Message;
                           UpdatesState = SmartpointUpdatesState.Failed;
                           Thread.Sleep(2000);
                       }
                       else if (e.Cancelled)
                       {
                           ProcessResult = (string)e.Result;
                       }

                       // The dialog reports true only when the worker ran to the end with neither
                       // an error nor a cancellation.
                       myWindow.DialogResult = (!e.Cancelled && e.Error == null);
                       myWindow.Close();
                   };

                   windowWorker.RunWorkerAsync();
               }));
            }

        }

        #endregion

        #region Worker

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            //set de state to inprogress
            UpdatesState = SmartpointUpdatesState.InProgress;
            // On success the plugins cache is removed. If installation stopped on an error,
            // CancelAsync has set CancellationPending, and the throw turns that into an error
            // result for the completion handler. A false result with no pending cancellation ends
            // normally.
            if (InstallPendingUpdates())
            {
                UpdatesState = SmartpointUpdatesState.Completed;

                //delete the plugins cache file in case a installation has gone ok.
                helper.DeletePluginsCache();

            }
            else if (windowWorker.CancellationPending)
            {
                throw new InvalidOperationException(Resources.SMARTPOINT_UPDATES_FAILED);
            }
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// To be used when only last full update should be installed
        /// </summary>
        /// <returns></returns>
        internal SmartpointUpdateInfo GetLastSmartpointFullUpdate()
        {
            SmartpointUpdateInfo lastInstall = null;
            if (helper.PendingSmartpointUpdates != null)
            {
                // Uses the same choice as InstallPendingUpdates: the full update with the highest
                // OrderIndex, or null when no pending update is full or the pending list is null.
                lastInstall = helper.PendingSmartpointUpdates.OrderByDescending(u => u.OrderIndex).FirstOrDefault(u => u.IsFullUpdate);
            }
            return lastInstall;
        }

        /// <summary>
        /// Performs all the installs
        /// </summary>
        /// <returns></returns>
        private bool InstallPendingUpdates()
        {
            bool result = false;

            if (windowWorker != null && helper != null && helper.PendingSmartpointUpdates.Any())
            {
                // Picks the full update with the highest OrderIndex. With OrderIndex 1 partial, 2
                // full, 3 partial and 4 full, only 4 is installed; with no full update, every
                // pending update is installed in ascending OrderIndex: 1, 2, 3.
                SmartpointUpdateInfo lastInstall = helper.PendingSmartpointUpdates.OrderByDescending(u => u.OrderIndex).FirstOrDefault(u => u.IsFullUpdate);
                IEnumerable<SmartpointUpdateInfo> installList;
                if (lastInstall == null)
                {
                    installList = helper.PendingSmartpointUpdates.OrderBy(u => u.OrderIndex).ToList();
                }
                else
                {
                    installList = helper.PendingSmartpointUpdates.Where(u => u == lastInstall);
                }
                // Times the loop so the dialog stays open long enough for its state changes to be
                // seen.
                Stopwatch uisw = new Stopwatch();
                uisw.Start();

                result = true;

                foreach (SmartpointUpdateInfo installCommand in installList)
                {                 
                    CurrentUpdate++;
                    InstalledOperationData resData = helper.InstallSmartpointUpdate(installCommand);

                    // An Error stops the loop at once, shows Failed for two seconds and requests
                    // cancellation, which worker_DoWork turns into an exception.
                    if (resData.Status == InstalledOperationStatus.Error)
                    {
                        result = false;
                        UpdatesState = SmartpointUpdatesState.Failed;
                        Thread.Sleep(2000);
                        windowWorker.CancelAsync();
                        break;
                    }
                    // Any status other than Ok clears the result, but only Error ends the loop.
                    result = (result && resData.Status == InstalledOperationStatus.Ok);

                    windowWorker.ReportProgress(100 * (CurrentUpdate / UpdateCount));
                    // For sync with UI                
                    UpdatesState = SmartpointUpdatesState.InProgress;                

                }
                uisw.Stop();

                //To synchronize the set of UI Updates
                if (Convert.ToInt32(uisw.ElapsedMilliseconds) < 1000)
                {
                    Thread.Sleep(1000 - (Convert.ToInt32(uisw.ElapsedMilliseconds)));
                }
               
            }
            return result;
        }

        /// <summary>
        /// From state to string message
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string ConvertStateToString(SmartpointUpdatesState value)
        {
            string result = string.Empty;
            switch (value)
            {
                case SmartpointUpdatesState.None:
                // None and Posponed show no state text; values not listed here also fall through
                // to an empty string.
                case SmartpointUpdatesState.Posponed: result = string.Empty; break;
                case SmartpointUpdatesState.Pending: result = Resources.SMARTPOINT_UPDATES_PENDING; break;
                case SmartpointUpdatesState.InProgress: result = Resources.SMARTPOINT_UPDATES_IN_PROGRESS; break;
                case SmartpointUpdatesState.Failed: result = Resources.SMARTPOINT_UPDATES_FAILED; break;
                case SmartpointUpdatesState.Completed: result = Resources.SMARTPOINT_UPDATES_COMPLETED; break;
                default:
                    break;
            }
            return result;
        }

        #endregion

        #region Command

        private RelayCommand updateCommand;

        #endregion
    }
}
