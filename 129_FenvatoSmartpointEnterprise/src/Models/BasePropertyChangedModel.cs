/*
 * Base class for models that raise PropertyChanged. Subclasses call OnPropertyChanged with a
 * property's name to notify bound views.
 */
using System;
using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Models
{
    public class BasePropertyChangedModel : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Applies NonSerialized to the event's backing field, so subscribers are not serialized
        /// along with the model.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copies the delegate first so a subscriber removed between the check and the call
            // cannot cause a null invocation.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
