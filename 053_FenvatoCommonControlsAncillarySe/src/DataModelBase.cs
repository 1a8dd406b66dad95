/*
 * Base class that gives data models INotifyPropertyChanged support through a public
 * OnPropertyChanged, which raises PropertyChanged with whatever name it is given.
 */
namespace Fenvato.Common.Controls.AncillaryServices
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    public abstract class DataModelBase : INotifyPropertyChanged
    {
        #region Public Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Does nothing when no handler is attached, and the name is not checked.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
