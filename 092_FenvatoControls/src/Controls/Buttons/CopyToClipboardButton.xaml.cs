/*
 * A user control that shows or hides its TickMark element according to the IsCopied dependency
 * property. Setting IsCopied runs OnIsCopiedChanged, which makes TickMark visible for true and
 * collapses it for false. IsCopied defaults to false, and the callback runs only when the value
 * changes, so TickMark keeps the visibility its markup gives it until IsCopied first changes.
 */
using System.Windows;
using System.Windows.Controls;

namespace Fenvato.Controls.Controls.Buttons
{
    // <summary>
    // Interaction logic for CopyToClipboardButton.xaml
    // </summary>
    public partial class CopyToClipboardButton : UserControl
    {
        public static readonly DependencyProperty IsCopiedProperty =
            DependencyProperty.Register("IsCopied", typeof(bool), typeof(CopyToClipboardButton),
                new FrameworkPropertyMetadata(false, OnIsCopiedChanged));

        public bool IsCopied
        {
            get { return (bool)GetValue(IsCopiedProperty); }
            set { SetValue(IsCopiedProperty, value); }
        }

        private static void OnIsCopiedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // If the callback is raised on some other DependencyObject type, the cast yields null
            // and the method returns without doing anything.
            var button = d as CopyToClipboardButton;

            if (button == null)
            {
                return;
            }

            var newValue = (bool)e.NewValue;

            button.TickMark.Visibility = newValue == true ? Visibility.Visible : Visibility.Collapsed;
        }

        public CopyToClipboardButton()
        {
            InitializeComponent();
        }
    }
}
