/*
 * Code-behind for a user control whose constructor loads its markup. It stores a Title string and
 * reports each assignment through PropertyChanged, including one that repeats the current value.
 */
using System.ComponentModel;
using System.Windows.Controls;
using Resources=Fenvato.Smartpoint.Plugins.APISManager.Properties.Resources;

namespace Fenvato.Smartpoint.Plugins.APISManager.Views
{
    /// <summary>
    /// Lógica de interacción para ApisDocoVisaView.xaml
    /// </summary>
    public partial class ApisDocoVisaView : UserControl, INotifyPropertyChanged
    {

        private string title;

        public event PropertyChangedEventHandler PropertyChanged;

        public ApisDocoVisaView()
        {
            InitializeComponent();
        }

        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                OnPropertyChanged("Title");
            }
        }

        /// <summary>
        /// Reading the event into a local first means an unsubscribe between the check and the call
        /// cannot leave a null delegate to invoke.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
