namespace Fenvato.Marketplace.Updater.ViewModels
{
    /// <summary>
    /// Progress bar Class
    /// </summary>
    class ProgressbarViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Progress bar's title
        /// </summary>
        private string title;

        /// <summary>
        /// Status text set by the owning view model from its state enum. It is empty for states
        /// that have no message.
        /// </summary>
        private string state;

        private double currentValue;

        private double total;
                
        #endregion

        #region Properties      

        /// <summary>
        /// Gets or Sets progress total
        /// </summary>
        public double Total
        {
            get
            {
                return total;
            }

            set
            {
                // There are no range checks. CurrentValue is not clamped to Total, and every set
                // raises a notification even when the value is unchanged.
                total = value;
                OnPropertyChanged("Total");
            }
        }

        /// <summary>
        /// Gets or Sets progress current value
        /// </summary>
        public double CurrentValue
        {
            get
            {
                return currentValue;
            }

            set
            {
                currentValue = value;
                OnPropertyChanged("CurrentValue");
            }
        }

        /// <summary>
        /// Gets or Sets progress title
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

        public string State
        {
            get { return state; }
            set { state = value; OnPropertyChanged("State"); }
        }


        #endregion
    }
}
