/*
 * Hosts one swappable element inside the Container panel from the markup: assigning Content
 * replaces whatever the panel held, and Clear empties it.
 */
using System.Windows;
using System.Windows.Controls;

namespace Fenvato.Smartpoint
{
    /// <summary>
    /// Interaction logic for TEButtonBar.xaml
    /// </summary>
    public partial class TEButtonBar : System.Windows.Controls.UserControl
    {
        private UIElement _content;

        /// <summary>
        /// Get/set content
        /// </summary>
        public System.Windows.UIElement Content
        {
            get { return _content; }
            // Setting null clears the panel and stores null; any other value becomes the panel's
            // only child.
            set { 
                _content = value;
                Container.Children.Clear();
                if(value!=null){
                    Container.Children.Add(value);
                }
            }
        }

        /// <summary>
        /// Leaves _content unchanged, so Content still returns the last assigned element.
        /// </summary>
        public void Clear(){
            this.Container.Children.Clear();
        }
        
        /// <summary>
        /// Constructor
        /// </summary>
        public TEButtonBar()
        {
            this.InitializeComponent();
        }
    }
}
