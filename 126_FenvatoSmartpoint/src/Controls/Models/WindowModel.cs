using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace Fenvato.Smartpoint.Controls.Models
{
    /// <summary>
    /// A terminal window as the application settings edit it: its name, connection and font.
    /// </summary>
    public class WindowModel : INotifyPropertyChanged
    {
        private string windowName;
        private string connection;
        private FontFamily fontType;
        private int fontSize;
        private FontWeight fontWeight;

        public event PropertyChangedEventHandler PropertyChanged;

        public string WindowID { get; set; }

        public string ImageWindowSource { get; set; }

        public string WindowName
        {
            get { return this.windowName; }
            set { this.windowName = value; this.OnPropertyChanged("WindowName"); }
        }

        /// <summary>
        /// Gets or sets the description of the window's connection.
        /// </summary>
        public string Connection
        {
            get { return this.connection; }
            set { this.connection = value; this.OnPropertyChanged("Connection"); }
        }

        public FontFamily FontType
        {
            get { return this.fontType; }
            set { this.fontType = value; this.OnPropertyChanged("FontType"); }
        }

        public int FontSize
        {
            get { return this.fontSize; }
            set { this.fontSize = value; this.OnPropertyChanged("FontSize"); }
        }

        public FontWeight FontWeight
        {
            get { return this.fontWeight; }
            set { this.fontWeight = value; this.OnPropertyChanged("FontWeight"); }
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

namespace Fenvato.Smartpoint.SkinHelper.Skins
{
    /// <summary>
    /// A skin the agent can choose: its description and file.
    /// </summary>
    public class SkinsModel
    {
        public string Description { get; set; }

        public string Skin { get; set; }

        public override string ToString()
        {
            return this.Description;
        }
    }
}

namespace Fenvato.Smartpoint.SkinHelper.Skins
{
    /// <summary>
    /// A skin of the program: a skin assembly holds a public subclass with a parameterless
    /// constructor that gives the skin's name.
    /// </summary>
    public abstract class Skin
    {
        public abstract string Name { get; }
    }
}
