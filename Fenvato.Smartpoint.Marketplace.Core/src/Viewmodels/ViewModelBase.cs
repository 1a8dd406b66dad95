using System.ComponentModel;

namespace Fenvato.Smartpoint.Marketplace.Core.Viewmodels
{
    /// <summary>
    /// Property change notification for the marketplace view models.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
