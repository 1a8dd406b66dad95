/*
 * Holds one entry of a multi-select combo box: a display title, an arbitrary value and a selection
 * flag. Each raises a Caliburn.Micro change notification only when its value changes.
 */
namespace Fenvato.Controls.Models
{
    using Caliburn.Micro;

    using System;

    public class MultiSelectComboBoxItem : PropertyChangedBase
    {
        private string _title;

        private object _value;

        private bool _isSelected;

        public MultiSelectComboBoxItem(string title, object value)
        {
            this.Title = title;

            this.Value = value;
        }

        public string Title
        {
            get => this._title;

            set
            {
                // The comparison is ordinal, so titles that differ only in case count as a change
                // and notify.
                if (string.Equals(_title, value, StringComparison.Ordinal))
                {
                    return;
                }

                this._title = value;

                this.NotifyOfPropertyChange(() => this.Title);
            }
        }

        public object Value
        {
            get => this._value;

            set
            {
                // == on object compares references, so a new but equal boxed value, such as a
                // second boxed 5, still counts as a change.
                if (this._value == value)
                {
                    return;
                }

                this._value = value;

                this.NotifyOfPropertyChange(() => this.Value);
            }
        }

        public bool IsSelected
        {
            get => this._isSelected;

            set
            {
                if (Equals(this._isSelected, value))
                {
                    return;
                }

                this._isSelected = value;

                this.NotifyOfPropertyChange(() => this.IsSelected);
            }
        }
    }
}
