/*
 * A user control that starts collapsed and carries a panel type and a Header. Setting Header
 * raises PropertyChanged with the name "Header", so bindings to it refresh.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using Fenvato.Smartpoint.Common;

namespace Fenvato.Smartpoint.Controls
{
    class SmartAreaControl : UserControl, INotifyPropertyChanged, ISmartAreaControl
    {
        private SmartpointUserControl smartpointUserControl;

    	public SmartAreaControl(SmartpointUserControl spuc)
        {
            Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Identifies the panel (screen) which this item belong to.
        /// </summary>
        public Panels PanelType { get; internal set; }

        public event PropertyChangedEventHandler PropertyChanged;

        private object header;
        public object Header
        {
            get { return header; }
            set 
            { 
                header = value;
                // Raised on every set, even when the value is unchanged.
                OnPropertyChanged("Header");
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            // With no subscribers, no event is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
