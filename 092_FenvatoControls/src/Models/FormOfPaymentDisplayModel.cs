/*
 * Wraps a FormOfPayment value for data binding and exposes a readable Description. Description
 * falls back to the value's ToString when no description text exists. Setting FormOfPayment raises
 * change notifications for both properties.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Fenvato.Core.Domain;
using Fenvato.Core.Helpers;

namespace Fenvato.Controls.Models
{
    public class FormOfPaymentDisplayModel : INotifyPropertyChanged
    {
        private FormOfPayment _formOfPayment;
        public FormOfPayment FormOfPayment
        {
            get { return _formOfPayment; }
            set
            {
                // Setting an equal value raises no notifications.
                if (Equals(_formOfPayment, value)) return;
                _formOfPayment = value;
                // Description is computed from FormOfPayment, so it is announced as changed too
                // and bindings re-read it.
                OnPropertyChanged(nameof(Description));
                OnPropertyChanged(nameof(FormOfPayment));
            }
        }

        public string Description
        {
            get
            {
                var description = FormOfPayment.ToDescriptionString();
                // Empty or whitespace-only descriptions also fall back to the plain name.
                if (string.IsNullOrWhiteSpace(description))
                {
                    description = FormOfPayment.ToString();
                }
                return description;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
