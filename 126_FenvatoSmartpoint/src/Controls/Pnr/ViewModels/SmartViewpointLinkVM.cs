#region Usings

using System;
using System.Windows;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls.Pnr.Views;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;

#endregion

namespace Fenvato.Smartpoint.Controls.Pnr.ViewModels
{
    /// <summary>
    /// View model for Viewpoint dialog link on the smart run info section.
    /// </summary>
    public class SmartViewpointLinkVM : Fenvato.MvvmHelper.ViewModels.SimpleViewModelBase
    {
        #region Properties

        /// <summary>
        /// True to allow the user to click on link to display Viewpoint dialog
        /// </summary>
        private static bool showLink;

        /// <summary>
        /// Style for the active link.
        /// </summary>
        private System.Windows.Style linkStyle;

        [Obsolete("Use SmartRunViewpointLink")]
        public static Fenvato.Smartpoint.Controls.Pnr.Views.SmartViewpointLink SmartViewpointLink { get; set; }

        public static Fenvato.Smartpoint.Controls.Pnr.Views.SmartRunViewpointLink SmartRunViewpointLink { get { return smartRunViewpointLink; } set { smartRunViewpointLink = value; } }

        /// <summary>
        /// See <see cref="linkStyle"/>
        /// </summary>
        public System.Windows.Style LinkStyle
        {
            get
            {
                return linkStyle;
            }
            set
            {
                linkStyle = value;
                OnPropertyChanged("LinkStyle");
            }
        }

        /// <summary>
        /// Link text to display
        /// </summary>
        public string LinkText
        {
            get
            {
                return linkText;
            }
            set
            {
                linkText = value;
                OnPropertyChanged("LinkText");
            }
        }

        /// <summary>
        /// Link tooltip to display
        /// </summary>
        public string LinkToolTip
        {
            get
            {
                return linkToolTip;
            }
            set
            {
                linkToolTip = value;
                OnPropertyChanged("LinkToolTip");
            }
        }

        /// <summary>
        /// Text box pad left value on the display link
        /// </summary>
        public int PadLeft
        {
            get
            {
                return padLeft;
            }
            set
            {
                padLeft = value;
                OnPropertyChanged("PadLeft");
            }
        }


        /// <summary>
        /// Text box pad right value on the display link
        /// </summary>
        public int PadRight
        {
            get
            {
                return padRight;
            }
            set
            {
                padRight = value;
                OnPropertyChanged("PadRight");
            }
        }

        /// <summary>
        /// Text link style
        /// </summary>
        [Obsolete("This property is deprecated use LinkStyle")]
        public System.Windows.Style TextLinkLinkStyle
        {
            get
            {
                return textLinkLinkStyle;
            }
            set
            {
                textLinkLinkStyle = value;
                OnPropertyChanged("TextLinkLinkStyle");
            }
        }

 
        #endregion

        #region Dependency Properities

        /// <summary>
        /// Attaches the link handlers to a <see cref="SmartRunViewpointLink"/> control
        /// </summary>
        public static readonly DependencyProperty IsChargeEvenProperty = DependencyProperty.RegisterAttached(
          "IsChargeEvenProperty", typeof(bool), typeof(SmartViewpointLinkVM),
              new UIPropertyMetadata(false, OnChargeEvenProperty));

        /// <summary>
        /// Gets IsChargeEvenPropertyEnabled that represents the charge even property is enabled or not
        /// </summary>
        public static bool GetIsChargeEvenPropertyEnabled(DependencyObject obj)
        {
            // A null target reads as disabled instead of throwing.
            if (obj == null)
            {
                return false;
            }
            return (bool)obj.GetValue(IsChargeEvenProperty);
        }

        /// <summary>
        /// Get and set IsChargeEvenPropertyEnabled that represents the charge even property is enabled or not
        /// </summary>
        /// <param name="obj">DependencyObject represents the obj</param>
        /// <param name="value">bool value that represents the IsChargeEvenProperty</param>
        public static void SetIsChargeEvenPropertyEnabled(DependencyObject obj, bool value)
        {
            if (obj == null)
            {
                return;
            }
            obj.SetValue(IsChargeEvenProperty, value);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a instance of the <see cref="SmartViewpointLinkVM"/>
        /// </summary>
        public SmartViewpointLinkVM()
        {
            // The starting state comes from the showViewpointDialogLinks user setting. This calls
            // SetLinkStyle, which needs Application.Current and a current connection to be
            // available.
            SetLinkStyle(Fenvato.Smartpoint.Properties.Settings.Default.showViewpointDialogLinks);
        }
        
        #endregion

        #region Methods

            /// <summary>
            /// Forces to apply the defined style to the link
            /// </summary>
            /// <param name="canDisplay">indicates if the style should be applied in the link</param>
            public void ForceLinkStyle(bool canDisplay)
            {
                // Writing the static flag here changes whether clicks are blocked on every link,
                // not only the one this instance styles.
                showLink = canDisplay;
                
                if (canDisplay)
                {
                    // FindResource throws if either style is missing from the application
                    // resources.
                    LinkStyle = (System.Windows.Style)Application.Current.FindResource("showChargeEventsLink");
                }
                else
                {
                    LinkStyle =
                    (System.Windows.Style)Application.Current.FindResource("chargeEventsLinkDisabled");
                    // The tooltip is cleared only when the link is disabled. Enabling the link
                    // does not restore it.
                    LinkToolTip = string.Empty;
                }
            }

            /// <summary>
            /// Set Link Style
            /// </summary>
            /// <param name="canDisplay">True if can Display</param>
            public void SetLinkStyle(bool canDisplay)
            {
                // The flag is reset first so that any condition that fails leaves the link
                // disabled.
                showLink = false;

                if (canDisplay)
                {
                    ConnectionType connectionType = UIHelper.Instance.CurrentTEControl.Connection.ConnectionType;

                    // The link is enabled only when the setting allows it, the connection is a
                    // GdConnection, and that connection is the default one.
                    if (connectionType is GdConnection)
                    {
                        if (connectionType.IsDefault)
                        {
                            showLink = true;
                        }
                    }
                }
                ForceLinkStyle(showLink);
            }

                /// <summary>
                /// Occurs when the dependency property raises event
                /// </summary>
                /// <param name="d">DependencyObject</param>
                /// <param name="e">DependencyPropertyChangedEventArgs</param>
                private static void OnChargeEvenProperty(DependencyObject d, DependencyPropertyChangedEventArgs e)
                {
                    
                    var dependencyObject = d as Fenvato.Smartpoint.Controls.Pnr.Views.SmartRunViewpointLink;

                    if (dependencyObject != null)
                    {
                        // The static reference always holds the last control whose property
                        // changed, including a control that has just been detached.
                        SmartRunViewpointLink = dependencyObject;

                        if ((bool)e.NewValue)
                        {
                            // Handlers are added or removed in matching pairs. Setting the value
                            // to true twice would attach them twice, because the callback runs
                            // only when the value actually changes.
                            dependencyObject.PreviewMouseLeftButtonDown += PreviewMouseLeftButtonDown;
                            dependencyObject.Loaded += SmartViewpointLinkLoaded;
                        }
                        else
                        {
                            dependencyObject.PreviewMouseLeftButtonDown -= PreviewMouseLeftButtonDown;
                            dependencyObject.Loaded -= SmartViewpointLinkLoaded;
                        }
                    }
                }

                private static void PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
                {
                    if (!showLink)
                    {
                        // Marking the preview event as handled stops the click from reaching the
                        // link while it is disabled.
                        e.Handled = true;
                    }
                }

                /// <summary>
                /// Smart viewpoint link loaded event.
                /// </summary>
                /// <param name="sender">smart viewpoint object</param>
                /// <param name="e">event param</param>
                private static void SmartViewpointLinkLoaded(object sender, System.Windows.RoutedEventArgs e)
                {
                }

        #endregion

        #region Variables

        /// <summary>
        /// Link text to display
        /// </summary>
        private string linkText;

        /// <summary>
        /// Link tooltip to display
        /// </summary>
        private string linkToolTip;
    
        /// <summary>
        /// Text box pad left value on the display link
        /// </summary>
        private int padLeft;

        /// <summary>
        /// Text box pad right value on the display link
        /// </summary>
        private int padRight;

        /// <summary>
        /// Style for the active link. This property is deprecated, use theh <see cref="LinkStyle"/>
        /// </summary>
        private System.Windows.Style textLinkLinkStyle;

        /// <summary>
        /// Store the active link control
        /// </summary>
        private static Fenvato.Smartpoint.Controls.Pnr.Views.SmartRunViewpointLink smartRunViewpointLink;
        #endregion
    }
}
