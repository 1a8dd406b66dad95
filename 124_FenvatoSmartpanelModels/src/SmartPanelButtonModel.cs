/*
 * Holds the state and command of one panel button for a view bound to it. Only the visible and
 * enabled flags raise change notifications, through a shared helper that names the changed
 * property. Caption, automation id, primary flag, command and command parameter are plain
 * auto-properties, so later changes to them raise no event.
 */
using System;
using System.ComponentModel;
using Fenvato.MvvmHelper;
using Fenvato.Smartpanel.Interfaces.Models;

namespace Fenvato.Smartpanel.Models
{
    public class SmartPanelButtonModel : ISmartPanelButtonModel, INotifyPropertyChanged
    {
        #region Fields

        private bool isVisible;
        private bool isEnabled;
        #endregion

        #region Constructor

        /// <summary>
        /// Buttons start visible, while isEnabled keeps the bool default of false, so a new button
        /// is disabled until IsEnabled is set to true.
        /// </summary>
        public SmartPanelButtonModel()
        {
            this.isVisible = true; ;
        }

        #endregion

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #region Public properties

        public bool IsEnabled
        {
            get
            {
                return this.isEnabled;
            }

            // The event fires on every assignment, even when the new value equals the old one.
            set
            {
                this.isEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

        public bool IsPrimary
        {
            get;
            set;
        }

        public bool IsVisible
        {
            get
            {
                return this.isVisible;
            }

            set
            {
                this.isVisible = value;
                OnPropertyChanged("IsVisible");
            }
        }

        public string ButtonCaption
        {
            get;
            set;
        }

        public string AutomationId
        {
            get;
            set;
        }

        public RelayCommand ButtonCommand
        {
            get;
            set;
        }

        public object ButtonCommandParameter
        {
            get;
            set;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Does nothing when no handler is attached; the string passed must match the property name
        /// exactly, or a listener filtering by name will not react.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
