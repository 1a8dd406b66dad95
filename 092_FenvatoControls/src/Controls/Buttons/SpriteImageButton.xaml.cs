/*
 * A button that exposes two dependency properties, ImageSource and ViewBox, with no change
 * callbacks. The code-behind only registers and stores these values so that the control's markup
 * can bind to them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Fenvato.Controls.Controls.Buttons
{
    public partial class SpriteImageButton : Button
    {
        /// <summary>
        /// No metadata is given, so ViewBox starts as a zero Rect (0,0,0,0).
        /// </summary>
        public static readonly DependencyProperty ViewBoxProperty =
            DependencyProperty.Register("ViewBox", typeof(Rect), typeof(SpriteImageButton));

        /// <summary>
        /// With no metadata, ImageSource starts as null.
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(SpriteImageButton));

        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        public Rect ViewBox
        {
            get { return (Rect)GetValue(ViewBoxProperty); }
            set { SetValue(ViewBoxProperty, value); }
        }

        public SpriteImageButton()
        {
            InitializeComponent();
        }
    }
}
