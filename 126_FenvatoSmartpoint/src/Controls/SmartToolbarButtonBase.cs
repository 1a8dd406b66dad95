/*
 * Implements a ToggleButton for the program's toolbars that carries a View (its XAML content),
 * four state content objects, a badge, a group name and popup offsets, and reports its plain CLR
 * properties to bindings through INotifyPropertyChanged. A mouse press first unchecks the other
 * buttons that share its GroupName in the toolbars matching the button's subclass. It then lets
 * the base ToggleButton handle the press. For ad-slot buttons it then refreshes the agent alerts
 * control found through the data context. Buttons also uncheck themselves when their View becomes
 * invisible, when the close-toolbar command executes on them, or when ScreenShot is read.
 */
namespace Fenvato.Smartpoint.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media.Imaging;

    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.Controls.AgentAlerts;
    using Fenvato.Smartpoint.Controls.Pnr.Views;
    using Fenvato.Smartpoint.Helpers.AgentAlerts;
    using Fenvato.Smartpoint.Helpers.PNR;
    using Fenvato.Smartpoint.Helpers.UI;
    using System.Linq;

    /// <summary>
    /// ContentProperty makes child content written inside the element in XAML go into View.
    /// NonSerialized on the event's field keeps subscriber delegates out of binary serialization of
    /// this Serializable class.
    /// </summary>
    [Serializable]
    [ContentProperty("View")]
    public class SmartToolbarButtonBase : ToggleButton, INotifyPropertyChanged
    {
        #region Dependency Propoerties

        /// <summary>
        /// Identifies the BadgeContent dependency property.
        /// </summary>
        public static readonly DependencyProperty BadgeContentProperty = DependencyProperty.Register("BadgeContent", typeof(object), typeof(SmartToolbarButtonBase), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(ContentPropertyChangedCallback)));

        /// <summary>
        /// Of the content properties, only BadgeContent has a change callback; this one and the
        /// three below, like GroupName and View, change without raising ContentChanging.
        /// </summary>
        public static readonly DependencyProperty ButtonContentClickProperty = DependencyProperty.Register("ButtonContentClick", typeof(object), typeof(SmartToolbarButtonBase), new PropertyMetadata(null));

        public static readonly DependencyProperty ButtonContentDefaultProperty = DependencyProperty.Register("ButtonContentDefault", typeof(object), typeof(SmartToolbarButtonBase), new PropertyMetadata(null));

        public static readonly DependencyProperty ButtonContentHoverProperty = DependencyProperty.Register("ButtonContentHover", typeof(object), typeof(SmartToolbarButtonBase), new PropertyMetadata(null));

        public static readonly DependencyProperty ButtonContentSelectedProperty = DependencyProperty.Register("ButtonContentSelected", typeof(object), typeof(SmartToolbarButtonBase), new PropertyMetadata(null));

        /// <summary>
        /// Bubbling event raised by ContentPropertyChangedCallback on every BadgeContent change, so
        /// an ancestor element can handle it once for all buttons below it.
        /// </summary>
        public static readonly RoutedEvent ContentChangingEvent = EventManager.RegisterRoutedEvent("ContentChanging", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SmartToolbarButtonBase));

        /// <summary>
        /// Buttons that share a non-empty GroupName act as an exclusive set in
        /// UncheckButtonsInGroup; a null or empty GroupName takes the button out of that grouping.
        /// </summary>
        public static readonly DependencyProperty GroupNameProperty = DependencyProperty.Register("GroupName", typeof(string), typeof(SmartToolbarButtonBase), new PropertyMetadata(null));

        public static readonly DependencyProperty ViewProperty = DependencyProperty.Register("View", typeof(object), typeof(SmartToolbarButtonBase), new PropertyMetadata(null));

        #endregion Dependency Propoerties

        #region member definitions

        /// <summary>
        /// Backing field for Visible, a flag reported through PropertyChanged that is independent
        /// of the WPF Visibility property.
        /// </summary>
        private bool visible;

        #endregion member definitions

        #region PropertySection

        [field: NonSerialized]
        [field: System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CLR wrapper over the routed ContentChangingEvent, so handlers can be attached with += or
        /// in XAML.
        /// </summary>
        public event RoutedEventHandler ContentChanging
        {
            add
            {
                this.AddHandler(ContentChangingEvent, value);
            }
            remove
            {
                this.RemoveHandler(ContentChangingEvent, value);
            }
        }

        /// <summary>
        /// Write-only: it forwards the assigned direction into FlowDirection and has no getter, so
        /// it can only be set or used as a binding target.
        /// </summary>
        public FlowDirection FlowDirectionTextAccordingCulture
        {
            set
            {
                this.FlowDirection = value;
            }
        }

        /// <summary>
        /// Gets or sets the object in the middle of the image representing the notifiying change count.
        /// </summary>
        public object BadgeContent
        {
            get { return this.GetValue(BadgeContentProperty); }
            set { this.SetValue(BadgeContentProperty, value); }
        }

        public object ButtonContentClick
        {
            get { return this.GetValue(ButtonContentClickProperty); }
            set { this.SetValue(ButtonContentClickProperty, value); }
        }

        public object ButtonContentDefault
        {
            get { return this.GetValue(ButtonContentDefaultProperty); }
            set { this.SetValue(ButtonContentDefaultProperty, value); }
        }

        public object ButtonContentHover
        {
            get { return this.GetValue(ButtonContentHoverProperty); }
            set { this.SetValue(ButtonContentHoverProperty, value); }
        }

        public object ButtonContentSelected
        {
            get { return this.GetValue(ButtonContentSelectedProperty); }
            set { this.SetValue(ButtonContentSelectedProperty, value); }
        }

        /// <summary>
        /// Gets or sets the GroupName property.
        /// </summary>
        public string GroupName
        {
            get
            {
                return (string)GetValue(GroupNameProperty);
            }

            set
            {
                SetValue(GroupNameProperty, value);
            }
        }

        public bool IsBadgeEmpty
        {
            get
            {
                return this.BadgeContent != null;
            }
        }

        /// <summary>
        /// Reading this has a side effect: any button except an ad-slot button is unchecked before
        /// ToBitmapSource renders it.
        /// </summary>
        public BitmapSource ScreenShot
        {
            get
            {
                if (!(this is PnrCustomToolbarAdSlotButton))
                {
                    this.IsChecked = false;
                }

                return this.ToBitmapSource(1);
            }
        }

        /// <summary>
        /// Plain field with change notification rather than a dependency property; VerticalOffset
        /// works the same way.
        /// </summary>
        public double HorizontalOffset
        {
            get { return horizontalOffset; }
            set
            {
                horizontalOffset = value;
                OnPropertyChanged("HorizontalOffset");
            }
        }

        /// <summary>
        /// Gets or sets the View property of this visual control.
        /// </summary>
        public object View
        {
            get
            {
                return GetValue(ViewProperty);
            }

            set
            {
                SetValue(ViewProperty, value);
            }
        }

        /// <summary>
        /// Setting it always raises PropertyChanged, even when the new value equals the old one,
        /// because there is no equality check.
        /// </summary>
        public virtual bool Visible
        {
            get { return this.visible; }
            set
            {
                this.visible = value;
                this.OnPropertyChanged("Visible");
            }
        }

        public double VerticalOffset
        {
            get { return verticalOffset; }
            set
            {
                verticalOffset = value;
                OnPropertyChanged("VerticalOffset");
            }
        }
        #endregion PropertySection

        #region Constructors

        public SmartToolbarButtonBase()
        {
            // The program's style of the toolbar buttons (Generic.xaml), whatever the button's kind.
            this.SetResourceReference(StyleProperty, typeof(SmartToolbarButtonBase));

            // View set in XAML is assigned only after the constructor returns, so the wiring waits
            // for Loaded. A UIElement View unchecks the button when it turns invisible, unless it
            // is a Grid named ad_slot_view_root. Presses on the View are marked handled, so they
            // do not bubble to the button and toggle it.
            Loaded += (sender, args) =>
            {
                if (View is UIElement)
                {
                    var v = (UIElement)View;
                    var gridView = v as Grid;

                    if (gridView == null || gridView.Name != "ad_slot_view_root") v.IsVisibleChanged += view_IsVisibleChanged;

                    v.MouseDown += (s, e) => e.Handled = true;
                }
            };


            // Executing CloseToolbarToggleButton with this button or one of its descendants as
            // target unchecks it through CloseButtonExecute.
            this.CommandBindings.Add(new CommandBinding(SmartpointCommands.CloseToolbarToggleButton, this.CloseButtonExecute));
        }
        #endregion Constructors

        /// <summary>
        /// Presses inside the popup of the View are kept from the button, which would toggle on them
        /// (also for a View set after the button loaded).
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (this.GetTemplateChild("PART_Popup") is Popup popup)
            {
                popup.MouseDown += (sender, e) => e.Handled = true;
            }
        }

        #region Methods

        /// <summary>
        /// Turns a BadgeContent change into a bubbling ContentChanging routed event, raised from
        /// the button whose badge changed.
        /// </summary>
        protected static void ContentPropertyChangedCallback(DependencyObject target, DependencyPropertyChangedEventArgs eventArgs)
        {
            var smartToolbarButton = target as SmartToolbarButtonBase;
            var eventArgs1 = new RoutedEventArgs(SmartToolbarButtonBase.ContentChangingEvent);
            smartToolbarButton.RaiseEvent(eventArgs1);
        }

        /// <summary>
        /// Siblings in the same group are unchecked before the base handler processes the press;
        /// the agent alert refresh runs after it.
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            this.UncheckAllButtonsButThis();
            base.OnMouseDown(e);
            this.IsPopUpManuallyClosed(e);
        }

        /// <summary>
        /// Acts only when the press came from an ad-slot button, either directly or through a
        /// ContentPresenter whose TemplatedParent is one. The SmartpointUserControl comes from the
        /// presenter's or the button's DataContext. Its PNR viewer's agent alerts control is
        /// resized, gets its headers refreshed when new messages exist while its timer is off, is
        /// scrolled to the top and has its full-view messages reset.
        /// </summary>
        private void IsPopUpManuallyClosed(MouseButtonEventArgs mouseButtonEventArgs)
        {
            var source = mouseButtonEventArgs.Source as ContentPresenter;

            PnrCustomToolbarAdSlotButton rightClickedObject = source != null ? source.TemplatedParent as PnrCustomToolbarAdSlotButton : mouseButtonEventArgs.Source as PnrCustomToolbarAdSlotButton;
            if (rightClickedObject != null)
            {
                var usercontrol = source != null ? (SmartpointUserControl)source.DataContext : (SmartpointUserControl)rightClickedObject.DataContext;
                var control = usercontrol != null ? usercontrol.PnrViewerControl.AgentAlerts : null;

                if (control != null)
                {
                    control.CheckAgentAlertSize();
                    if (!control.IsTimerEnabled && control.NewMessages)
                    {
                        control.RefreshHeaders();
                    }

                    // Without an applied template the scroll viewer cannot be looked up, so the
                    // method returns here and also skips the PNR message cleanup below.
                    if (control.Template == null) return;

                    var scrollviewer = (ScrollViewer)control.Template.FindName("ConversationScrollViewer", control);
                    if (scrollviewer != null)
                    {
                        scrollviewer.ScrollToTop();
                    }

                    control.ResetFullViewMessages();    
                }

                ////User can not only close popup by Deactivated event, but by clicking on some wpfButton open another PopUp, so remove 
                ////all unseeing messages by PNR target
                AgentAlertsHelper.Instance.DeleteMessagesFromSourceAfterTheirLifeTime("PNR");
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Picks the toolbar collections by this button's runtime subclass: a custom toolbar button
        /// is checked against the custom toolbar and both draggable toolbars, each other kind
        /// against its own toolbar. When there is no current terminal window, nothing is unchecked.
        /// </summary>
        protected void UncheckAllButtonsButThis()
        {
            var v = UIHelper.Instance.CurrentTEControl.SmartTerminalWindow;

            if (v != null)
            {
                if (this is SmartCommandToolbarButton)
                {
                    UncheckButtonsInGroup(v.CommandToolbar.AsEnumerable());
                }

                if (this is SmartContextualToolbarButton)
                {
                    UncheckButtonsInGroup(v.ContextualToolbar.AsEnumerable());
                }

                if (this is SmartCustomToolbarButton)
                {
                    UncheckButtonsInGroup(v.CustomToolbar.AsEnumerable());
                }

                if (this is SmartCustomToolbarButton)
                {
                    UncheckButtonsInGroup(v.DraggableToolbarVisible.AsEnumerable());
                }

                if (this is SmartCustomToolbarButton)
                {
                    UncheckButtonsInGroup(v.DraggableToolbarHidden.AsEnumerable());
                }

                if (this is SmartPnrCustomToolbarButton)
                {
                    UncheckButtonsInGroup(v.PnrCustomToolbar.AsEnumerable());
                }
            }
        }

        /// <summary>
        /// Unchecks every other button that shares this button's non-empty GroupName and raises
        /// IsChecked once per sibling it unchecks. For example, with X (group A, checked), Y (group
        /// A) and Z (group B, checked), pressing Y unchecks X and leaves Z. Then any ad-slot button
        /// in the collection that is still checked, this one included, has its AgentAlertControl
        /// timer stopped. That control is the Content of the ContentPresenter that is the first
        /// child of the button's Grid view.
        /// </summary>
        protected void UncheckButtonsInGroup(IEnumerable<SmartToolbarButtonBase> panel)
        {
            foreach (var child in panel)
            {
                if (child != null && !child.Equals(this) && child.GroupName == this.GroupName && !string.IsNullOrEmpty(this.GroupName))
                {
                    child.IsChecked = false;
                    this.OnPropertyChanged("IsChecked");
                }

                if (child is PnrCustomToolbarAdSlotButton && child.IsChecked == true)
                {
                    var view = child.View as Grid;
                    if (view != null)
                    {
                        var contentPresenter = view.Children[0] as ContentPresenter;

                        if (contentPresenter != null)
                        {
                            var agentAlertControlView = contentPresenter.Content as AgentAlertControl;

                            if (agentAlertControlView != null)
                            {
                                agentAlertControlView.StopTimer();
                            }
                        }
                    }
                }
            }
        }

        #endregion Methods

        # region Extract to helper

        private void CloseButtonExecute(object sender, ExecutedRoutedEventArgs e)
        {
            this.IsChecked = false;
        }

        /// <summary>
        /// Subscribed to the View in the Loaded handler, so the checked state follows the View's
        /// visibility; ad-slot buttons stay checked when their View hides.
        /// </summary>
        private void view_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {            
            if ((bool)e.NewValue == false && !(this is PnrCustomToolbarAdSlotButton))
            {
                this.IsChecked = false;
            }
        }

        /// <summary>
        /// Backing fields of HorizontalOffset and VerticalOffset; both start at 0.
        /// </summary>
        double horizontalOffset;
        double verticalOffset;
        #endregion
    }
}
