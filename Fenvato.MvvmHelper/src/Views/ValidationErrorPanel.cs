/*
 * Shows in one list the validation errors of the nearest enclosing ValidationUserControl, followed
 * by the view model's error, warning and success collections, joined through a CompositeCollection
 * of CollectionContainers. Attach rebuilds that composite whenever the panel loads or its
 * DataContext changes, and every change to the displayed items toggles the panel between visible
 * and collapsed.
 */
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Fenvato.MvvmHelper.Validations;

namespace Fenvato.MvvmHelper.Views
{
    /// <summary>
    /// Lists the errors of the <see cref="ValidationUserControl"/> it stands in, followed by the
    /// error, warning and success messages of the view model; hidden while there is none.
    /// </summary>
    public class ValidationErrorPanel : ItemsControl
    {
        private readonly CompositeCollection messages = new CompositeCollection();

        public ValidationErrorPanel()
        {
            ItemsSource = messages;
            // Starts hidden; the handler below shows the panel whenever Items is non-empty, and
            // since Items reflects the composite, a change in any joined collection fires it.
            Visibility = Visibility.Collapsed;
            ((INotifyCollectionChanged)Items).CollectionChanged += (s, e) => UpdateVisibility();
            Loaded += (s, e) => Attach();
            DataContextChanged += (s, e) => Attach();
        }

        private void Attach()
        {
            // Cleared first so repeated Loaded or DataContextChanged events do not add the same
            // containers twice.
            messages.Clear();
            ValidationUserControl owner = FindOwner();
            if (owner != null)
            {
                messages.Add(new CollectionContainer { Collection = owner.ErrorCollection });
            }

            var summary = DataContext as NotificationSummaryBase;
            // Without a NotificationSummaryBase as DataContext, only the owner's errors are shown.
            if (summary != null)
            {
                messages.Add(new CollectionContainer { Collection = summary.ErrorMessages });
                messages.Add(new CollectionContainer { Collection = summary.WarningMessages });
                messages.Add(new CollectionContainer { Collection = summary.SuccessMessages });
            }

            UpdateVisibility();
        }

        private ValidationUserControl FindOwner()
        {
            DependencyObject current = this;
            while (current != null && !(current is ValidationUserControl))
            {
                // Falls back to the logical parent when there is no visual one; the walk ends with
                // null at the root when no ValidationUserControl encloses the panel.
                current = VisualTreeHelper.GetParent(current) ?? LogicalTreeHelper.GetParent(current);
            }

            return current as ValidationUserControl;
        }

        private void UpdateVisibility()
        {
            Visibility = Items.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
