/*
 * Holds the title, message and visibility of a popup alert and raises `PropertyChanged` whenever a
 * setter stores a different value, so bound WPF views refresh. `Title` and `Message` are kept as
 * given but read back in upper case.
 */
using System.ComponentModel;
using System.Windows;

namespace Fenvato.GallaDor.Framework.ViewModels
{
    internal sealed class TerminalPopupAlertViewModel : INotifyPropertyChanged
    {
        private string title;
        private string message;
        /// <summary>
        /// The constructor never sets this field, so it starts at the enum's default,
        /// `Visibility.Visible`.
        /// </summary>
        private Visibility visibility;
        public TerminalPopupAlertViewModel(string title, string message)
        {
            this.Title = title;
            this.Message = message;
        }
        public event PropertyChangedEventHandler PropertyChanged;
        public Visibility Visibility
        {
            get
            {
                return this.visibility;
            }

            set
            {
                if (value != this.visibility)
                {
                    this.visibility = value;
                    this.OnPropertyChanged("Visibility");
                }
            }
        }

        public string Title
        {
            get
            {
                // Upper-cases on every read without changing the stored text. A null title makes
                // this getter throw.
                return this.title.ToUpper();
            }
            set
            {
                // Compares against the raw stored text, so assigning the same words in a different
                // case counts as a change and raises the event.
                if (this.title != value)
                {
                    this.title = value;
                    this.OnPropertyChanged("Title");
                }
            }
        }

        public string Message
        {
            get
            {
                return this.message.ToUpper();
            }
            set
            {
                if (value != this.message)
                {
                    this.message = value;
                    this.OnPropertyChanged("Message");
                }
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            // Copying to a local means a handler removed between the null check and the call is
            // not invoked as null.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
