/*
 * An entry for a sort-order combo box that carries display text, the HotelSortType it selects, and
 * flags for border, separator and enabled state. It implements INotifyPropertyChanged directly.
 * Every setter ignores an equal value and otherwise calls OnPropertyChanged with the property's
 * name. The parameterless constructor keeps the field defaults, and the two-argument constructor
 * sets the text and sort type and turns the border on.
 */
using Fenvato.Controls.Enums;
using System;
using System.ComponentModel;

namespace Fenvato.Controls.Controls.Models
{
    public class SortByComboBoxItem : INotifyPropertyChanged
    {
        private string text;
        private HotelSortType sortType = HotelSortType.None;
        private bool withBorder;
        private bool isSeparator;
        private bool isEnabled = true;

        /// <summary>
        /// Keeps the field defaults: null text, SortType None, WithBorder and IsSeparator false,
        /// IsEnabled true.
        /// </summary>
        public SortByComboBoxItem()
        {
        }

        public SortByComboBoxItem(string text, HotelSortType sortType)
        {
            Text = text;
            SortType = sortType;
            // Unlike the parameterless constructor, this one turns the border on.
            WithBorder = true;
        }

        public string Text
        {
            get { return text; }
            set
            {
                // Ordinal comparison, so text that differs only in letter case still raises a
                // notification.
                if (string.Equals(text, value, StringComparison.Ordinal)== true)
                {
                    return;
                }

                text = value;
                OnPropertyChanged(nameof(Text));
            }
        }

        public HotelSortType SortType
        {
            get { return sortType; }
            set
            {
                if (Equals(sortType, value))
                {
                    return;
                }
                sortType = value;
                OnPropertyChanged(nameof(SortType));
            }
        }

        public bool WithBorder
        {
            get { return withBorder; }
            set
            {
                if (Equals(withBorder, value))
                {
                    return;
                }
                withBorder = value;
                OnPropertyChanged(nameof(WithBorder));
            }
        }

        public bool IsSeparator
        {
            get { return isSeparator; }
            set
            {
                if (Equals(isSeparator, value))
                {
                    return;
                }
                isSeparator = value;
                OnPropertyChanged(nameof(IsSeparator));
            }
        }

        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                if (Equals(isEnabled, value))
                {
                    return;
                }
                isEnabled = value;
                OnPropertyChanged(nameof(IsEnabled));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local before the null check, so a subscriber removed between
        /// the check and the call cannot cause a null reference. The method is virtual, so a
        /// subclass can change how notifications are raised.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            var eventHandler = PropertyChanged;
            if (eventHandler != null)
            {
                eventHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
