namespace Fenvato.Common.Controls.AncillaryServices.Interstitial
{
    using System;
    using System.ComponentModel;
    using System.Security.Permissions;
    using System.Windows;
    using System.Windows.Threading;
    using Fenvato.Common.Controls.AncillaryServices.Enumerations;

    /// <summary>
    /// Overlay for interstitial control
    /// </summary>
    public class InterstitialOverlay : DependencyObject, INotifyPropertyChanged, IDisposable
    {
        #region Fields
        /// <summary>
        /// Opacity value when the overlay is visible.
        /// </summary>
        public static readonly double OverlayMaskOpacity = 0.6;

        /// <summary>
        /// Light Opacity value when the overlay is visible.
        /// </summary>
        public static readonly double OverlayMaskOpacityLight = 0.1;

        /// <summary>
        /// The default opacity value for the overlay window.
        /// </summary>
        public static readonly double DefaultOverlayOpacity = 0;

        /// <summary>
        /// The show overlay mask visibility dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowOverlayMaskProperty = DependencyProperty.Register("ShowOverlayMask", typeof(Visibility), typeof(InterstitialOverlay), new FrameworkPropertyMetadata(Visibility.Collapsed) { BindsTwoWayByDefault = true });

        /// <summary>
        /// The default size of a visible image in pixels.
        /// </summary>
        private const int DefaultImageSize = 31;

        /// <summary>
        /// The name of the show overlay mask property.
        /// </summary>
        private const string ShowOverlayMaskPropertyName = "ShowOverlayMask";

        /// <summary>
        /// A value indicating whether the progress is complete.
        /// </summary>
        private bool _isComplete = true;

        /// <summary>
        /// The display Title
        /// </summary>
        private string _title = string.Empty;

        /// <summary>
        /// The display message
        /// </summary>
        private string _message = string.Empty;

        /// <summary>
        /// The overlay opacity
        /// </summary>
        private double _opacity = DefaultOverlayOpacity;

        /// <summary>
        /// The size of a visible image in the interstitial in pixels.
        /// </summary>
        private int _imageSize = DefaultImageSize;        

        /// <summary>
        /// Intializes a new instance of the <see cref="InterstitialType" /> for this instance of the desktop.  Defaults to Blank.
        /// </summary>
        private InterstitialType _interstitialType = InterstitialType.Blank;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether to show the overlay mask.
        /// </summary>
        public Visibility ShowOverlayMask
        {
            // This binds two-way by default, so a bound target that writes it back changes this
            // overlay's state.
            get { return (Visibility)GetValue(ShowOverlayMaskProperty); }
            set { SetValue(ShowOverlayMaskProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Title to display with the interstitial overlay
        /// </summary>
        public string Title
        {
            get { return _title; }
            set
            {
                // The notification is raised even when the value has not changed.
                _title = value;
                OnPropertyChanged("Title");
            }
        }

        /// <summary>
        /// Gets or sets the Message to display with the interstitial overlay
        /// </summary>
        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;
                OnPropertyChanged("Message");
            }
        }

        /// <summary>
        /// Gets or sets whether the interstitial type is blocking or non blocking
        /// </summary>
        /// <value>
        /// A enumerator containing the state of the interstitial.
        /// </value>
        public InterstitialType InterstitialType
        {
            get
            {
                return _interstitialType;
            }

            set
            {
                _interstitialType = value;
                OnPropertyChanged("InterstitialType");
            }
        }

        /// <summary>
        /// Gets a value indicating whether interstitial control is complete.
        /// </summary>
        public virtual bool IsComplete
        {
            get { return _isComplete; }

            private set
            {
                // The early return stops both notifications from firing when the value is already
                // set.
                if (_isComplete == value)
                {
                    return;
                }

                _isComplete = value;
                OnPropertyChanged("IsComplete");
                // IsVisible is derived from IsComplete and has no setter of its own, so its change
                // must be announced here.
                OnPropertyChanged("IsVisible");
            }
        }

        /// <summary>
        /// Gets a value indicating whether interstitial control is visible.
        /// </summary>
        public virtual Visibility IsVisible
        {
            get
            {
                // _isComplete starts true, so a new overlay is collapsed until StartProgress is
                // called.
                return this.IsComplete ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// Gets or sets the overlay opacity.  Use the interstitial mask opacity with the control for the best impact.
        /// </summary>
        /// <remarks>The opacity must be between 0 to 1</remarks>
        public double Opacity
        {
            get
            {
                return _opacity;
            }

            set
            {
                // The value is clamped to 0..1, for example 1.5 becomes 1 and -0.2 becomes 0. No
                // change notification is raised.
                _opacity = Math.Min(1, Math.Max(0, value));
            }
        }

        /// <summary>
        /// Gets or sets the size of the visible image in pixels for the interstitial.
        /// </summary>
        public int ImageSize
        {
            get
            {
                return _imageSize;
            }

            set
            {
                // Negative sizes become 0, for example -5 becomes 0. No change notification is
                // raised.
                _imageSize = Math.Max(0, value);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Start the progress display and start blocking UI if applicable.
        /// </summary>
        /// <param name="doEvents">Indicates whether to process pending UI messages after showing the overlay.</param>
        public virtual void StartProgress(bool doEvents = false)
        {
            // Setting this raises IsComplete and IsVisible through PropertyChanged.
            // ShowOverlayMask is a dependency property, so its change is reported through the
            // property system instead.
            IsComplete = false;
            ShowOverlayMask = Visibility.Visible;

            // Pumping the queue lets the overlay render before a long synchronous step on the UI
            // thread holds the dispatcher.
            if (doEvents)
            {
                // This uses the calling thread's dispatcher, so it must be called from the UI
                // thread.
                InterstitialOverlay.DoEvents();
            }
        }

        /// <summary>
        /// Unblock the UI and complete the progress update.
        /// </summary>
        public virtual void EndProgress()
        {
            // Repeated calls are harmless, because the IsComplete guard stops duplicate
            // notifications.
            IsComplete = true;
            ShowOverlayMask = Visibility.Collapsed;
        }

        /// <summary>
        /// Process all UI messages currently in the message queue.
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public static void DoEvents()
        {
            // Create new nested message pump.
            DispatcherFrame nestedFrame = new DispatcherFrame();

            // Dispatch a callback to the current message queue, when getting called,
            // this callback will end the nested message loop.
            // note that the priority of this callback should be lower than the that of UI event messages.
            Dispatcher.CurrentDispatcher.BeginInvoke(
                DispatcherPriority.Background,
                new DispatcherOperationCallback(ExitFrame),
                nestedFrame);
            
            // Pump the nested message loop, the nested message loop will
            // immediately process the messages left inside the message queue.
            Dispatcher.PushFrame(nestedFrame);
        }

        /// <summary>
        /// Allow the dispatcher to close after all processes are complete.
        /// </summary>
        /// <param name="frame">The dispatcher frame containing the window messages.</param>
        /// <returns>NULL to relay control back to the dispatcher.</returns>
        private static object ExitFrame(object frame)
        {
            // Clearing Continue makes the PushFrame call in DoEvents return.
            DispatcherFrame dispatcherFrame = frame as DispatcherFrame;
            if (dispatcherFrame != null)
            {
                dispatcherFrame.Continue = false;
            }

            // The dispatcher ignores this return value.
            return null;
        }
        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Notify the control that a property changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the property changed event.
        /// </summary>
        /// <param name="propertyName">The property that changed.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying to a local means a handler removed between the check and the call cannot
            // leave a null delegate to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler == null)
            {
                return;
            }

            handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Dispose of unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Derived classes release their own resources by overriding Dispose(bool).
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose of unmanaged resources.
        /// </summary>
        /// <param name="disposing">If disposing, dispose of all managed resources as well.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
            }
        }
        #endregion
    }
}
