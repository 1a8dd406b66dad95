namespace Fenvato.Marketplace.Updater.ViewModels
{
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using Enums;
    using Fenvato.Marketplace.Updater.Views;

    /// <summary>
    /// Holds the progress and results of the install run shown in MainWindow. It implements change
    /// notification itself rather than through ViewModelBase.
    /// </summary>
    internal class MainWindowViewModel : INotifyPropertyChanged
    {
        #region Members

        private int installCount;
        private int installIndex;
        private InstallStates installState;
        private bool isWorking;
        private bool canClose;
        #endregion

        #region Progress

        private ProgressbarViewModel progress;

        #endregion

        /// <summary>
        /// Gets or sets a list of install to be performed
        /// </summary>
        public ObservableCollection<string> InstallItems { get; set; }

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;
        private static MainWindowViewModel instance;

        #endregion

        public MainWindowViewModel()
        {
            this.InstallsPerformed = new ObservableCollection<InstalledOperationData>();
            // Total starts at 100 and CurrentValue at 0. InstallIndex is copied into CurrentValue
            // unchanged, so both must use the same scale.
            progress = new ProgressbarViewModel
            {
                CurrentValue = 0,
                Total = 100
            };
        }

        #region Properties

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
        /// Gets a boolean indicating if the update process finished with no errors
        /// </summary>
        public bool HasNoErrors
        {
            get
            {
                return !HasSomeError;
            }
        }
        /// <summary>
        /// Gets the singleton instance for the installer view model
        /// </summary>
        public static MainWindowViewModel Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MainWindowViewModel();
                }

                return instance;
            }
        }

        /// <summary>
        /// Gets a list of all installs performed 
        /// </summary>
        public ObservableCollection<InstalledOperationData> InstallsPerformed { get; private set; }

        string title = "Installing Updates...";
        /// <summary>
        /// Gets or sets the title
        /// </summary>
        public string Title
        {
            get
            {
                return title;
            }

            set
            {
                title = value;
                OnPropertyChanged("Title");
            }
        }

        string current = "Please wait. When finished Smartpoint will resume its execution";
        /// <summary>
        /// Gets or sets the current action
        /// </summary>
        public string Current
        {
            get
            {
                return current;
            }

            set
            {
                current = value;
                OnPropertyChanged("Current");
            }
        }

        /// <summary>
        /// Gets or sets the number of installs to be performed
        /// </summary>
        public int InstallCount
        {
            get
            {
                return installCount;
            }

            set
            {
                // Setters in this class notify only on a real change, so repeated assignments of
                // the same value raise nothing.
                if (value != installCount)
                {
                    installCount = value;
                    OnPropertyChanged("InstallCount");
                }
            }
        }

        /// <summary>
        /// Gets or sets the current install index
        /// </summary>
        public int InstallIndex
        {
            get
            {
                return installIndex;
            }

            set
            {
                if (value != installIndex)
                {
                    installIndex = value;
                    OnPropertyChanged("InstallIndex");
                    // Progress follows the index only when the index changes.
                    Progress.CurrentValue = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the current state
        /// </summary>
        public InstallStates InstallState
        {
            get
            {
                return installState;
            }

            set
            {
                if (value != installState)
                {
                    installState = value;
                    OnPropertyChanged("InstallState");

                    // IsWorking is true for every state except None and the two Finished states,
                    // so any new state added to InstallStates counts as working.
                    this.IsWorking = (this.installState != InstallStates.None &&
                                     this.installState != InstallStates.FinishedWithSomeErrors &&
                                     this.installState != InstallStates.FinishedWithoutErrors);
                }
            }
        }

        /// <summary>
        /// Gets or sets a boolean indicating if the install process is still working
        /// </summary>
        public bool IsWorking
        {
            get
            {
                return isWorking;
            }

            set
            {
                if (value != isWorking)
                {
                    isWorking = value;
                    OnPropertyChanged("IsWorking");
                }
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
        /// Gets or sets the window that created the view - required for INotifyPropertyChanged events
        /// </summary>
        public MainWindow SyncContext { get; set; }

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
        /// Add the performed install to the collection of installed operations
        /// </summary>
        /// <param name="data"></param>
        public void AddInstallPerformed(InstalledOperationData data)
        {
            // A bound ObservableCollection must be changed on the dispatcher thread. Without a
            // SyncContext, the add happens on the calling thread.
            if (SyncContext == null || SyncContext.CheckAccess())
            {
                this.InstallsPerformed.Add(data);
                this.OnPropertyChanged("InstallsPerformed");
            }
            else
            {
                // BeginInvoke queues the add and returns at once, so HasSomeError may not yet
                // include this result when the method returns.
                SyncContext.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    InstallsPerformed.Add(data);
                    this.OnPropertyChanged("InstallsPerformed");
                }));
            }
        }

        #endregion

        #region Commands

        public ICommand CancelCommand
        {
            get { return cancelCommand ?? (cancelCommand = new RelayCommand(a => { Cancel(a); })); }
        }

        private void Cancel(object param)
        {
            // The cast throws if the parameter is not a MainWindow.
            MainWindow myWindow = (MainWindow)param;
            if (myWindow != null)
            {
                myWindow.Close();

            }

        }

        #endregion

        #region Private methods
        /// <summary>
        /// Property Changed event handler
        /// </summary>
        /// <param name="propertyName">Name of the property</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        private RelayCommand cancelCommand;


    }



}
