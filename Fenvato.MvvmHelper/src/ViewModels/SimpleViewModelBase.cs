using System.ComponentModel;

namespace Fenvato.MvvmHelper.ViewModels
{
    /// <summary>
    /// Base of the small view models (lines, items): tells bound views which property changed.
    /// </summary>
    public abstract class SimpleViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The name shown for the view model; the type name unless overridden.</summary>
        public virtual string DisplayName
        {
            get { return GetType().Name; }
        }

        /// <summary>Raises <see cref="PropertyChanged"/> for the property named.</summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
