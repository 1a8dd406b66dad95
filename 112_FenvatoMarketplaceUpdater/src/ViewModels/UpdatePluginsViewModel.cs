using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Fenvato.Marketplace.Updater.Helpers;

using Fenvato.Marketplace.Updater.Views;

namespace Fenvato.Marketplace.Updater.ViewModels
{
    /// <summary>
    /// Lists the pending plugin installs and updates, tracks the agent's selection, and runs the
    /// install through a modal MainWindow.
    /// </summary>
    internal class UpdatePluginsViewModel : ViewModelBase
    {
        #region Fields

        private static UpdatePluginsViewModel instance;
        private bool anyInstallation;
        private ObservableCollection<UpdateInfo> updatesSelectedValues;
        private PluginsUpdaterHelper helper;
        private bool canClose;
        private bool hasSelectedUpdates;
        #endregion

        #region Constructor
        public UpdatePluginsViewModel()
        {
            this.InstallsPerformed = new ObservableCollection<InstalledOperationData>();
            updatesSelectedValues = new ObservableCollection<UpdateInfo>();
            // Only this initial collection is subscribed. A collection assigned through
            // UpdatesSelectedValues does not update HasSelectedUpdates.
            updatesSelectedValues.CollectionChanged += UpdatesSelectedValuesCollectionChanged;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the singleton instance for the installer view model
        /// </summary>
        public static UpdatePluginsViewModel Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new UpdatePluginsViewModel();
                }

                return instance;
            }
        }

        /// <summary>
        /// Gets a boolean value that indicates if the current update is obligatory
        /// </summary>
        public bool CanPostpone
        {
            get
            {
                if (helper != null)
                {
                    // Postponing is allowed only when every pending installation is selectable.
                    // With no helper, there is nothing mandatory.
                    return helper.PendingInstallations.All(i => i.IsSelectable);
                }
                else
                {
                    return true;
                }

            }
        }

        /// <summary>
        /// Gets or sets the selected updates
        /// </summary>
        public ObservableCollection<UpdateInfo> UpdatesSelectedValues
        {
            get
            {
                return updatesSelectedValues;
            }

            set
            {
                // Null is ignored. When a helper is set, the new collection is also handed to it.
                if (value != null)
                {
                    updatesSelectedValues = value;
                    if (helper != null)
                    {
                        helper.SelectedInstallations = value;
                    }

                    OnPropertyChanged("UpdatesSelectedValues");
                }
            }
        }

        /// <summary>
        /// Gets the collection of updates
        /// </summary>
        public ObservableCollection<UpdateInfo> AvailableUpdates
        {
            get
            {
                // Returns a new copy on every read, and throws if Helper is not set.
                // HasPendingAvailableUpdates builds this copy twice.
                return new ObservableCollection<UpdateInfo>(helper.PendingInstallations);
            }
        }

        /// <summary>
        /// Gets a boolean value that indicates if there pending updates in the collection of Available updates
        /// </summary>
        public bool HasPendingAvailableUpdates
        {
            get
            {
                return (AvailableUpdates != null && AvailableUpdates.Any());
            }
        }

        /// <summary>
        /// Gets or sets InstallerHelper object
        /// </summary>
        public PluginsUpdaterHelper Helper
        {
            get
            {
                return helper;
            }

            set
            {
                if (value != null)
                {
                    helper = value;
                    OnPropertyChanged("InstallerHelper");
                    OnPropertyChanged("CanPostpone");
                }
            }
        }

        /// <summary>
        /// Gets or sets the window that created the view - required for INotifyPropertyChanged events
        /// </summary>
        public UpdatePluginsWindow SyncContext { get; set; }

        /// <summary>
        /// Gets or sets a boolean indicating if the main window can be closed
        /// </summary>
        public bool CanClose
        {
            get
            {
                return canClose;
            }

            set
            {
                canClose = value;
                OnPropertyChanged("CanClose");
            }
        }

        /// <summary>
        /// Gets a list of all installs performed 
        /// </summary>
        public ObservableCollection<InstalledOperationData> InstallsPerformed { get; private set; }

        /// <summary>
        /// Gets a boolean indicating if the update process finished with some error
        /// </summary>
        public bool HasSomeError
        {
            get
            {
                return InstallsPerformed.Any(x => x.Status == InstalledOperationStatus.Error);
            }
        }

        /// <summary>
        /// Gets a boolean indicating if the update dialog has been used and there are updates to be installed
        /// </summary>
        public bool HasSelectedUpdates
        {
            get
            {
                return hasSelectedUpdates;
            }

            set
            {
                hasSelectedUpdates = value;
                OnPropertyChanged("HasSelectedUpdates");
            }
        }

        public bool AnyInstallation
        {
            get { return anyInstallation; }
            // Set from the worker thread with no notification, so read it only after the worker
            // has finished.
            set { anyInstallation = value; }
        }

        #endregion

        #region Methods

        public ICommand InstallCommand
        {
            get
            {
                return installCommand ?? (installCommand = new RelayCommand(Install));
            }
        }

        private void Install(object param)
        {

            // The cast throws if the parameter is not an UpdatePluginsWindow.
            UpdatePluginsWindow myWindow = (UpdatePluginsWindow)param;
            if (myWindow != null)
            {
                this.windowWorker = new BackgroundWorker();
                windowWorker.WorkerSupportsCancellation = true;
                windowWorker.DoWork += worker_DoWork;
                windowWorker.RunWorkerCompleted += worker_RunWorkerCompleted;
                // ShowDialog blocks until MainWindow closes, so this window closes only after the
                // install dialog ends. MainWindow receives the worker and becomes the
                // application's main window before it is shown.
                MainWindow mainWindow = new MainWindow(windowWorker);
                Application.Current.MainWindow = mainWindow;
                mainWindow.ShowDialog();
                myWindow.Close();
            }

        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // This runs on the worker thread. The selection is handed to the helper again so the
            // install uses whatever is selected when the work starts. Installs, uninstalls and
            // pending updates then run in that order, and only the last step's result is kept in
            // anyInstallation.
            helper.SelectedInstallations = updatesSelectedValues;
            //Install
            helper.InstallAllPendingInstalls();

            //Uninstall
            helper.UnInstallAllPendingUpdates();

            //Install pending updates
            anyInstallation = helper.InstallAllPendingUpdates();
        }

        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        public ICommand CancelCommand
        {
            get
            {
                return cancelCommand ?? (cancelCommand = new RelayCommand(Cancel));
            }
        }

        /// <summary>
        /// Cancels the process
        /// </summary>
        /// <param name="param"></param>
        private void Cancel(object param)
        {
            // Closing goes through UpdatePluginsWindow's Closing handler, which refuses while a
            // mandatory installation is pending.
            UpdatePluginsWindow window = (UpdatePluginsWindow)param;
            if (window != null)
            {
                window.Close();
            }
        }

        /// <summary>
        /// Refresh UpdateCommand enableling property when adding or removing an update to the collection of updates
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdatesSelectedValuesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Add and Replace set the flag from the new items, and a Remove that empties the
            // collection clears it. A Reset from Clear has no NewItems and is not a Remove, so the
            // flag keeps its value.
            if (e.NewItems != null)
            {
                HasSelectedUpdates = e.NewItems.Count > 0 ? true : false;
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove && updatesSelectedValues.Count == 0)
            {
                HasSelectedUpdates = false;
            }

            // Raised on every change so that bindings on the selection refresh.
            OnPropertyChanged("UpdatesSelectedValues");
        }

        #endregion

        #region Commands

        private RelayCommand installCommand;
        private RelayCommand cancelCommand;

        #endregion

        #region Worker

        /// <summary>
        /// Worker to perform the installation
        /// </summary>
        internal BackgroundWorker windowWorker;

        #endregion
    }
}
