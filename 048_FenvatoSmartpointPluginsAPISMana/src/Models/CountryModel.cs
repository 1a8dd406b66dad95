/*
 * Holds a bindable country entry with a code, a display name and a phone prefix. Each property
 * raises PropertyChanged with its own name when it is assigned.
 */
using System.ComponentModel;

namespace Fenvato.Smartpoint.Plugins.APISManager.Models
{
    public class CountryModel : INotifyPropertyChanged
    {
        #region instance variable

        private string code;
        private string displayName;
        private string phonePrefix;

        /// <summary>
        /// All three values start as empty strings, so bindings read empty text rather than null
        /// before anything is set.
        /// </summary>
        public CountryModel()
        {
            this.code = string.Empty;
            this.displayName = string.Empty;
            this.phonePrefix = string.Empty;
        }
        #endregion

        #region properties

        /// <summary>
        /// The name passed to the event must match the property name exactly, or bound views will
        /// not refresh.
        /// </summary>
        public string Code
        {
            get { return this.code; }
            set
            {
                this.code = value;
                this.NotifyPropertyChanged("Code");
            }
        }

        public string DisplayName
        {
            get { return this.displayName; }
            set
            {
                this.displayName = value;
                this.NotifyPropertyChanged("DisplayName");
            }
        }

        public string PhonePrefix
        {
            get { return this.phonePrefix; }
            set
            {
                this.phonePrefix = value;
                this.NotifyPropertyChanged("PhonePrefix");
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The event is raised on each set, even when the value is unchanged, and nothing happens
        /// when there are no subscribers.
        /// </summary>
        private void NotifyPropertyChanged(string info)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged.Invoke(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion

    }
}
