using System.Windows;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Controls.Pnr.ViewModels
{
    /// <summary>
    /// CurrentPccNotificationControlVM class
    /// </summary>
    public class CurrentPccNotificationControlVM : ViewModelBase
    {
        #region Private Members

        /// <summary>
        /// Visibility of the pcc notification
        /// </summary>
        private Visibility pccVisibility;

        /// <summary>
        /// Content of the pcc
        /// </summary>
        private string pccContent;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CurrentPccNotificationControlVM"/> class.
        /// </summary>
        public CurrentPccNotificationControlVM()
        {
        }

        #region Public accessors

        /// <summary>
        /// Gets or sets PccVisibility.
        /// </summary>
        public Visibility PccVisibility
        {
            get
            {
                return this.pccVisibility;
            }

            set
            {
                this.pccVisibility = value;
                this.OnPropertyChanged("PccVisibility");
            }
        }

        /// <summary>
        /// Gets or sets PccContent.
        /// </summary>
        public string PccContent
        {
            get
            {
                return this.pccContent;
            }

            set
            {
                this.pccContent = value;
                this.OnPropertyChanged("PccContent");
            }
        }

        #endregion
        #region public Methods

        /// <summary>
        /// Set Current Pcc Value
        /// </summary>
        public void SetCurrentPccValue()
        {
            var connection = UIHelper.Instance.CurrentTEControl.Connection;

            // With no connection the notification is left unchanged, not hidden.
            if (null != connection)
            {
                this.SetCurrentPccValue(connection.HostUserSettings.CurrentPcc);
            }
        }

        /// <summary>
        /// Sets the current PCC value
        /// </summary>
        /// <param name="pcc">
        /// The pcc to be set 
        /// </param>
        public void SetCurrentPccValue(string pcc)
        {
            // A null, empty or whitespace-only office code hides the notification but keeps the
            // previous PccContent text.
            if (string.IsNullOrWhiteSpace(pcc))
            {
                this.PccVisibility = Visibility.Hidden;
            } 
            else
            {
                // The content is set before the notification becomes visible, so it never shows
                // with old text.
                this.PccContent = pcc;
                this.PccVisibility = Visibility.Visible;
            }
        }
        #endregion
    }
}
