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
            ValidationErrors = new ObservableCollection<string>();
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
        public ObservableCollection<string> ValidationErrors { get; private set; }

        /// <summary>True when no error stands.</summary>
        public bool IsValid
        {
            get { return ValidationErrors.Count == 0; }
        }

        /// <summary>
        /// Validates and commits the bindings of the view's binding group, if it has one, and
        /// tells whether the view is then free of errors.
        /// </summary>
        public bool Validate()
        {
            if (BindingGroup != null)
            {
                BindingGroup.CommitEdit();
            }

            return IsValid;
        }

        private void OnValidationError(object sender, ValidationErrorEventArgs e)
        {
            string message = e.Error.ErrorContent == null ? string.Empty : e.Error.ErrorContent.ToString();
            if (e.Action == ValidationErrorEventAction.Added)
            {
                ValidationErrors.Add(message);
            }
            else
            {
                ValidationErrors.Remove(message);
            }
        }

        private static void OnValidationErrorBridgeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (ValidationUserControl)d;
            var old = e.OldValue as ReturnValidationResultParameters;
            if (old != null && !old.IsValid)
            {
                control.ValidationErrors.Remove(old.ErrorMessage);
            }

            var current = e.NewValue as ReturnValidationResultParameters;
            if (current != null && !current.IsValid)
            {
                control.ValidationErrors.Add(current.ErrorMessage);
            }
        }
    }
}
