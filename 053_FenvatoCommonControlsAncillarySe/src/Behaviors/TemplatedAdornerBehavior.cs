using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interactivity;
using Microsoft.Expression.Interactivity.Core;
using Fenvato.Common.Controls.AncillaryServices.Adorners;

namespace Fenvato.Common.Controls.AncillaryServices.Behaviors
{
    /// <summary>
    /// Behavior which attaches an adorner to a visual.
    /// </summary>
    public class TemplatedAdornerBehavior : Behavior<DependencyObject>
    {
        #region Fields
        #region Private Fields
        /// <summary>
        /// ContentControl that wraps the adorner
        /// </summary>
        private ContentControl _adornerControl;

        /// <summary>
        /// Adorner
        /// </summary>
        private TemplatedAdorner _templatedAdorner;
        #endregion

        #region Public Dependency Fields

        /// <summary>
        /// Identifies the AdornerMargin dependency property.
        /// </summary>
        /// <value>
        /// Indicates the margin that positions the adorner.
        /// </value>
        public static readonly DependencyProperty AdornerMarginProperty = DependencyProperty.Register(
            "AdornerMargin", typeof(Thickness),
            typeof(TemplatedAdornerBehavior));

        /// <summary>
        /// Identifies the AdornerTemplate dependency property.
        /// </summary>
        /// <value>
        /// Indicates a data template for adorner.
        /// </value>
        public static readonly DependencyProperty AdornerTemplateProperty = DependencyProperty.Register(
            "AdornerTemplate", typeof(DataTemplate),
            typeof(TemplatedAdornerBehavior), new PropertyMetadata((d, o) =>
            {
                // Before OnAttached builds the control there is nothing to update. OnAttached
                // reads the current value itself.
                if (((TemplatedAdornerBehavior)d)._adornerControl != null)
                {
                    ((TemplatedAdornerBehavior)d)._adornerControl.ContentTemplate = (DataTemplate)o.NewValue;
                }
            }));

        /// <summary>
        /// Identifies the AdornerVisible dependency property.
        /// </summary>
        /// <value>
        /// Determines the visibility of the adorner when it is not explicitly shown.
        /// </value>
        public static readonly DependencyProperty AdornerVisibleProperty = DependencyProperty.Register(
            "AdornerVisible", typeof(Visibility),
            typeof(TemplatedAdornerBehavior), new PropertyMetadata(Visibility.Hidden, (d, o) =>
            {
                // AdornerVisible is the resting state, Hidden by default. HideAdorner returns to
                // it, so Visible keeps the overlay always shown.
                if (((TemplatedAdornerBehavior)d)._adornerControl != null)
                {
                    ((TemplatedAdornerBehavior)d)._adornerControl.Visibility = (Visibility)o.NewValue;
                }
            }));

        #endregion
        #endregion

        #region Properties
        /// <summary>
        /// Gets ShowAdornerCommand that shows the adorner.
        /// </summary>
        public ICommand ShowAdornerCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets HideAdornerCommand that hides the adorner.
        /// </summary>
        public ICommand HideAdornerCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets AdornerMargin that positions the adorner.
        /// </summary>
        public Thickness AdornerMargin
        {
            get
            {
                return (Thickness)GetValue(AdornerMarginProperty);
            }
            set
            {
                SetValue(AdornerMarginProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets AdornerTemplate that specifies adorner appearance.
        /// </summary>
        public DataTemplate AdornerTemplate
        {
            get
            {
                return (DataTemplate)GetValue(AdornerTemplateProperty);
            }
            set
            {
                SetValue(AdornerTemplateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets AdornerVisible that determines whether an adorner is visible or not.
        /// </summary>
        public Visibility AdornerVisible
        {
            get
            {
                return (Visibility)GetValue(AdornerVisibleProperty);
            }
            set
            {
                SetValue(AdornerVisibleProperty, value);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public TemplatedAdornerBehavior()
        {
            // Built in the constructor so XAML can bind to the commands before the behavior
            // attaches.
            ShowAdornerCommand = new ActionCommand(ShowAdorner);
            HideAdornerCommand = new ActionCommand(HideAdorner);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Called after the behavior is attached to an AssociatedObject.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();
            // With no template at attach time, no adorner is ever created. The template callback
            // only updates an existing control.
            if (AdornerTemplate == null)
            {
                return;
            }
            // The element must already sit under an AdornerDecorator, such as a window, when the
            // behavior attaches. Otherwise this throws.
            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(AssociatedObject as UIElement);
            if (adornerLayer == null)
            {
                throw new NullReferenceException(string.Format("No adorner found in attached object: {0}", AssociatedObject));
            }

            _adornerControl = new ContentControl();
            adornerLayer.Add(_templatedAdorner = new TemplatedAdorner(AssociatedObject as UIElement, _adornerControl));
            _adornerControl.Content = AdornerTemplate.LoadContent();
            _adornerControl.Visibility = AdornerVisible;
            // Template bindings resolve against the adorned element itself, not against its data
            // context.
            _adornerControl.DataContext = AssociatedObject;
            Binding binding = new Binding("AdornerMargin")
                {
                    Source = this
                };
            // The margin is bound rather than copied, so later AdornerMargin changes move the
            // adorner.
            BindingOperations.SetBinding(_templatedAdorner, FrameworkElement.MarginProperty, binding);
        }

        /// <summary>
        /// Called when the behavior is being detached from its AssociatedObject, but before it has actually occurred.
        /// </summary>
        protected override void OnDetaching()
        {
            base.OnDetaching();
            // Nothing to undo if OnAttached returned early for lack of a template.
            if ( _templatedAdorner == null )
            {
                return;
            }
            // The element must still sit under an adorner layer at detach time for this removal.
            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer( AssociatedObject as UIElement );
            adornerLayer.Remove( _templatedAdorner );
            BindingOperations.ClearBinding( _templatedAdorner, FrameworkElement.MarginProperty );
            _templatedAdorner = null;
            _adornerControl = null;
        }

        /// <summary>
        /// Shows the adorner
        /// </summary>
        /// <param name="parameter">The command parameter</param>
        private void ShowAdorner(object parameter)
        {
            FrameworkElement frameworkElement = AssociatedObject as FrameworkElement;
            if ( frameworkElement == null || _adornerControl == null )
            {
                return;
            }

            // OnAttached sets the DataContext to the adorned element. This fallback applies only
            // if it was later cleared.
            if ( _adornerControl.DataContext == null )
            {
                _adornerControl.DataContext = frameworkElement.DataContext;
            }

            // Stays visible regardless of AdornerVisible until HideAdorner runs.
            _adornerControl.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Hides the adorner
        /// </summary>
        /// <param name="parameter">The command parameter</param>
        private void HideAdorner(object parameter)
        {
            // While the pointer is over the overlay, hiding waits until the pointer leaves it.
            // This lets the user move onto the overlay.
            if ( _adornerControl == null )
            {
                return;
            }
            if ( _adornerControl.IsMouseOver )
            {
                _adornerControl.MouseLeave += ( s, e ) => _adornerControl.Visibility = AdornerVisible;
            }
            else
            {
                _adornerControl.Visibility = AdornerVisible;
            }
        }
        #endregion
    }
}
