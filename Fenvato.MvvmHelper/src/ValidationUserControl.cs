using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Fenvato.MvvmHelper.Models;

namespace Fenvato.MvvmHelper
{
    /// <summary>
    /// A view that collects its validation errors: those its bindings report (bindings set with
    /// NotifyOnValidationError) and the message of its view model's ValidationErrorBridge when
    /// that is not valid. A <see cref="Views.ValidationErrorPanel"/> inside it shows them.
    /// </summary>
    public class ValidationUserControl : UserControl
    {
        public static readonly DependencyProperty ValidationErrorBridgeProperty = DependencyProperty.Register(
            nameof(ValidationErrorBridge), typeof(ReturnValidationResultParameters), typeof(ValidationUserControl),
            new PropertyMetadata(null, OnValidationErrorBridgeChanged));

        public ValidationUserControl()
        {
            ErrorCollection = new ObservableCollection<string>();
            SetBinding(ValidationErrorBridgeProperty, new Binding(nameof(ValidationErrorBridge)));
            AddHandler(Validation.ErrorEvent, new System.EventHandler<ValidationErrorEventArgs>(OnValidationError));
        }

        /// <summary>The view model's own validation outcome (bound to its ValidationErrorBridge).</summary>
        public ReturnValidationResultParameters ValidationErrorBridge
        {
            get { return (ReturnValidationResultParameters)GetValue(ValidationErrorBridgeProperty); }
            set { SetValue(ValidationErrorBridgeProperty, value); }
        }

        /// <summary>The messages of the errors now standing.</summary>
        public ObservableCollection<string> ErrorCollection { get; private set; }

        private void OnValidationError(object sender, ValidationErrorEventArgs e)
        {
            string message = e.Error.ErrorContent == null ? string.Empty : e.Error.ErrorContent.ToString();
            if (e.Action == ValidationErrorEventAction.Added)
            {
                ErrorCollection.Add(message);
            }
            else
            {
                ErrorCollection.Remove(message);
            }
        }

        private static void OnValidationErrorBridgeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (ValidationUserControl)d;
            var old = e.OldValue as ReturnValidationResultParameters;
            if (old != null && !old.IsValid)
            {
                control.ErrorCollection.Remove(old.ErrorMessage);
            }

            var current = e.NewValue as ReturnValidationResultParameters;
            if (current != null && !current.IsValid)
            {
                control.ErrorCollection.Add(current.ErrorMessage);
            }
        }
    }
}
