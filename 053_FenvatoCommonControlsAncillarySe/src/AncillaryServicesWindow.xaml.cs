/*
 * Code-behind for the dialog that edits ancillary services. When its DataContext becomes an
 * AncillaryService, it passes itself to that object's Initialize. It also gathers the WPF
 * validation errors raised by its child bindings into ErrorCollection. The apply button closes the
 * window with DialogResult true, but only while that collection is empty. The Closing handler lets
 * the AncillaryService veto any other kind of close through CanClose.
 */
namespace Fenvato.Common.Controls.AncillaryServices
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Fenvato.Smartpoint.Helpers;
    using Fenvato.Smartpoint.Helpers.Core;

    using Fenvato.Common.Controls.AncillaryServices.Properties;

    public partial class AncillaryServicesWindow : Window
    {
        #region Static Fields

        /// <summary>
        /// Registered with a null default so XAML can bind to it, and the constructor gives each
        /// window its own collection instead of sharing a metadata default.
        /// </summary>
        internal static readonly DependencyProperty ErrorCollectionProperty = DependencyProperty.Register("ErrorCollection", typeof(ObservableCollection<ValidationError>), typeof(AncillaryServicesWindow), new PropertyMetadata(null));

        #endregion

        #region Constructors and Destructors

        public AncillaryServicesWindow()
        {
            this.InitializeComponent();
            // Created before the error handler is attached because OnError uses the collection
            // without a null check.
            this.ErrorCollection = new ObservableCollection<ValidationError>();
            // Validation.Error events bubble up from child bindings that opt in to error
            // notification, so this one handler on the window sees errors from the whole form.
            Validation.AddErrorHandler(this, this.OnError);
            this.DataContextChanged += this.OnDataContextChanged;
            this.Closing += this.OnClosing;
        }

        #endregion

        #region Properties

        internal ObservableCollection<ValidationError> ErrorCollection
        {
            get
            {
                return (ObservableCollection<ValidationError>)this.GetValue(ErrorCollectionProperty);
            }

            set
            {
                this.SetValue(ErrorCollectionProperty, value);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only a new DataContext that is an AncillaryService gets Initialize called; any other
        /// value is ignored, and the previous context is not told about the change.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var ancillaryService = e.NewValue as AncillaryService;
            ancillaryService?.Initialize(this, false);
        }

        /// <summary>
        /// A close confirmed by the apply button (DialogResult true) skips the check. Any other
        /// close, including the close button, is cancelled when CanClose returns false. A window
        /// whose DataContext is not an AncillaryService always closes.
        /// </summary>
        private void OnClosing(object sender, CancelEventArgs e)
        {
            var ancillaryService = this.DataContext as AncillaryService;
            if (ancillaryService != null && this.DialogResult != true && !ancillaryService.CanClose(this))
            {
                e.Cancel = true;
            }
        }

        private void OnTitleMouseMove(object sender, MouseEventArgs e)
        {
            // DragMove requires the left button to be down, so the move is started only while it
            // is pressed.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        private void OnCloseButtonClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Keeps one entry per error: an Added action adds the error if it is absent, and any other
        /// action removes it if it is present.
        /// </summary>
        private void OnError(object sender, ValidationErrorEventArgs e)
        {
            if (e.Action == ValidationErrorEventAction.Added)
            {
                if (!this.ErrorCollection.Contains(e.Error))
                {
                    this.ErrorCollection.Add(e.Error);
                }
            }
            else
            {
                if (this.ErrorCollection.Contains(e.Error))
                {
                    this.ErrorCollection.Remove(e.Error);
                }
            }
        }

        /// <summary>
        /// The start log entry and the start time in general storage are written before the error
        /// check, so both are recorded even when the click is refused because of validation errors.
        /// </summary>
        private void OnApplyButtonClick(object sender, RoutedEventArgs e)
        {
            Tracing.LogInformation(Properties.Resources.applyAncillariesStartMessage);

            CoreHelper.Instance.StoreValueInGeneralStorage(Properties.Resources.applyAncillaryStartTimeKey, DateTime.Now);

            if (this.ErrorCollection.Count > 0)
            {
                return;
            }

            // Setting DialogResult to true before closing is what lets OnClosing skip the CanClose
            // veto.
            this.DialogResult = true;
            this.Close();
        }

        #endregion
    }
}
