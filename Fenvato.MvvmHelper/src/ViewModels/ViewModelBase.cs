using System.ComponentModel;
using System.Windows;
using Fenvato.MvvmHelper.Validations;

namespace Fenvato.MvvmHelper.ViewModels
{
    /// <summary>
    /// Base of the view models of windows and panels: tells bound views which property changed,
    /// and holds the error, warning and success messages the view shows.
    /// </summary>
    public abstract class ViewModelBase : NotificationSummaryBase
    {
        /// <summary>The name shown for the view model; the type name unless overridden.</summary>
        public virtual string DisplayName
        {
            get { return GetType().Name; }
        }

        /// <summary>
        /// Releases what the view model holds when its view closes; the base holds nothing to
        /// release.
        /// </summary>
        public virtual void Dispose()
        {
        }

        /// <summary>True when the view model runs inside a XAML designer.</summary>
        public bool IsInDesignMode
        {
            get { return DesignerProperties.GetIsInDesignMode(new DependencyObject()); }
        }
    }
}
