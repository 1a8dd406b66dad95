/*
 * Turns the checked state of the ExpandCB check box into two bubbling routed events, Expanded and
 * Collapsed, which ancestor elements can listen for through static add and remove helpers. A left
 * click on the warning icon opens the unsupported-format dialog for the current control, but only
 * when a user setting allows it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;


namespace Fenvato.Smartpoint
{
    public partial class TEToolBar : UserControl
    {
        public TEToolBar()
        {
            InitializeComponent();
            // Subscribed after InitializeComponent because ExpandCB is created only when the XAML
            // loads.
            ExpandCB.Checked += new RoutedEventHandler(ExpandCB_Checked);
            ExpandCB.Unchecked += new RoutedEventHandler(ExpandCB_Unchecked);
        }

        void ExpandCB_Unchecked(object sender, RoutedEventArgs e)
        {
            // Raised on the toolbar itself, so handlers see the toolbar rather than the check box
            // as the source.
            RoutedEventArgs newEventArgs = new RoutedEventArgs(TEToolBar.CollapsedEvent);
            this.RaiseEvent(newEventArgs);
        }

        void ExpandCB_Checked(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(TEToolBar.ExpandedEvent);
            this.RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// Bubble routing lets any ancestor of the toolbar handle the event.
        /// </summary>
        public static readonly RoutedEvent ExpandedEvent =
            EventManager.RegisterRoutedEvent("Expanded", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TEToolBar));

        public static readonly RoutedEvent CollapsedEvent =
            EventManager.RegisterRoutedEvent("Collapsed", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TEToolBar));

        /// <summary>
        /// The Add/Remove naming lets XAML attach TEToolBar.Expanded to other elements. Objects
        /// that are not UIElements are ignored without error.
        /// </summary>
        public static void AddExpandedHandler(DependencyObject d, RoutedEventHandler handler)
        {
            if (d as UIElement != null)
            {
                (d as UIElement).AddHandler(TEToolBar.ExpandedEvent, handler);
            }
        }

        public static void RemoveExpandedHandler(DependencyObject d, RoutedEventHandler handler)
        {
            if (d as UIElement != null)
            {
                (d as UIElement).RemoveHandler(TEToolBar.ExpandedEvent, handler);
            }
        }

        public static void AddCollapsedHandler(DependencyObject d, RoutedEventHandler handler)
        {
            if (d as UIElement != null)
            {
                (d as UIElement).AddHandler(TEToolBar.CollapsedEvent, handler);
            }
        }

        public static void RemoveCollapsedHandler(DependencyObject d, RoutedEventHandler handler)
        {
            if (d as UIElement != null)
            {
                (d as UIElement).RemoveHandler(TEToolBar.CollapsedEvent, handler);
            }
        }

        private void WarningIcon_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // When this setting is off, clicking the icon does nothing.
            if (Properties.Settings.Default.ShowUnsupportedFormatFeedbackForm)
            {
                App.UIHelper.ShowUnsupportedFormatDialog(App.UIHelper.CurrentTEControl);
            }
        }
    }
}
