using System.Windows.Controls;

namespace Fenvato.Controls.Controls.Spinner
{
    /// <summary>
    /// Interaction logic for LoadingAnimation.xaml
    /// </summary>
    public partial class LoadingAnimation : UserControl
    {
        /// <summary>
        /// Builds the spinner image; its rotation storyboard starts on Loaded and repeats forever,
        /// one turn per second.
        /// </summary>
        public LoadingAnimation()
        {
            InitializeComponent();
        }
    }
}
