namespace Fenvato.Smartpoint.Controls
{
    using System;
    using System.Windows;
    using System.ComponentModel;
    using Telerik.Windows.Controls;

    /// <summary>
    /// SmartDateTimeDualSlider
    /// </summary>
    public partial class SmartDateTimeDualSlider : INotifyPropertyChanged
    {
        /// <summary>
        /// DragCompleted event
        /// </summary>
        public event RoutedEventHandler DragCompleted
        {
            add { AddHandler(DragCompletedEvent, value); }

            remove { RemoveHandler(DragCompletedEvent, value); }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="E:PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Identifies the DragCompleted routed event.
        /// </summary>
        public static readonly RoutedEvent DragCompletedEvent;

        /// <summary>
        /// Reset
        /// </summary>
        public static readonly DependencyProperty ResetProperty;

        /// <summary>
        /// The selection end time
        /// </summary>
        public static readonly DependencyProperty SelectionEndTimeProperty;

        /// <summary>
        /// The selection start time
        /// </summary>
        public static readonly DependencyProperty SelectionStartTimeProperty;

        /// <summary>
        /// The _text info
        /// </summary>
        private string _textInfo;

        /// <summary>
        /// Static constructor
        /// </summary>
        static SmartDateTimeDualSlider()
        {
            // Bubbling lets a parent handle DragCompleted either from a real thumb drag or from a
            // Reset.
            DragCompletedEvent = EventManager.RegisterRoutedEvent("DragCompleted", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SmartDateTimeDualSlider));

            ResetProperty = DependencyProperty.Register("Reset",
                typeof(bool),
                typeof(SmartDateTimeDualSlider),
                new PropertyMetadata(false, OnResetPropertyChanged));

            // Reuses the slider's SelectionStart property with inheritance, so a value set on this
            // control flows down to the inner RadSlider.
            SelectionStartTimeProperty = DoubleRangeBase.SelectionStartProperty.AddOwner(
                    typeof(SmartDateTimeDualSlider), new FrameworkPropertyMetadata
                    {
                        Inherits = true
                    });

            // Inheritance must also be enabled on RadSlider itself, or it would not pick up the
            // inherited value. This override affects every RadSlider in the process and may only
            // be done once per type, which is why it sits in the static constructor.
            DoubleRangeBase.SelectionStartProperty.OverrideMetadata(
                typeof(RadSlider), new FrameworkPropertyMetadata
                {
                    Inherits = true
                });

            SelectionEndTimeProperty = DoubleRangeBase.SelectionEndProperty.AddOwner(
                    typeof(SmartDateTimeDualSlider), new FrameworkPropertyMetadata
                    {
                        Inherits = true
                    });

            DoubleRangeBase.SelectionEndProperty.OverrideMetadata(
                typeof(RadSlider), new FrameworkPropertyMetadata
                {
                    Inherits = true
                });
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SmartDateTimeDualSlider"/> class.
        /// </summary>
        public SmartDateTimeDualSlider()
        {
            InitializeComponent();
            // Setting Reset to false here means a later set to true is always a change and so
            // triggers the reset callback.
            Reset = false;

            // Starts with the full day selected: 0 to 23.99 hours.
            this.SetValue(SelectionStartTimeProperty, Minimum);
            this.SetValue(SelectionEndTimeProperty, Maximum);

            // The XAML binds TextInfo through the DataContext, so the control is its own
            // DataContext.
            DataContext = this;

            this.SmartDateTimeDualSliderControl.DragCompleted += this.SmartDateTimeDualSliderControlDragCompleted;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="SmartDateTimeDualSlider" /> is reset.
        /// </summary>
        /// <value>
        ///   <c>true</c> if reset; otherwise, <c>false</c>.
        /// </value>
        public bool Reset
        {
            get { return (bool)GetValue(ResetProperty); }
            set { SetValue(ResetProperty, value); }
        }

        /// <summary>
        /// Gets or sets the selection end time.
        /// </summary>
        /// <value>
        /// The selection end time.
        /// </value>
        public string SelectionEndTime
        {
            get
            {
                object result = DependencyProperty.UnsetValue;
                // The value is read from the inner slider, not from the property itself; the
                // property is only checked for holding a double. Example: a SelectionEnd of 13.5
                // gives 13:30 today, shown in the current culture's short time format.
                if (GetValue(SelectionEndTimeProperty) is double)
                {
                    // Only the time of day matters; today's date just anchors the hour count.
                    var startOfDay = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                    result = startOfDay.AddHours(this.SmartDateTimeDualSliderControl.SelectionEnd);
                }

                // If the stored value is not a double, result stays UnsetValue and this cast
                // throws.
                return ((DateTime)result).ToShortTimeString();
            }

            set
            {
                // The property is typed as double, so the time string is stored as hours of the
                // day.
                SetValue(SelectionEndTimeProperty, DateTime.Parse(value).TimeOfDay.TotalHours);
                this.OnPropertyChanged("SelectionEndTime");
            }
        }

        /// <summary>
        /// Gets or sets the selection start time.
        /// </summary>
        /// <value>
        /// The selection start time.
        /// </value>
        public string SelectionStartTime
        {
            get
            {
                object result = DependencyProperty.UnsetValue;
                if (GetValue(SelectionStartTimeProperty) is double)
                {
                    var startOfDay = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                    result = startOfDay.AddHours(this.SmartDateTimeDualSliderControl.SelectionStart);
                }

                return ((DateTime)result).ToShortTimeString();
            }

            set
            {
                SetValue(SelectionStartTimeProperty, DateTime.Parse(value).TimeOfDay.TotalHours);
                this.OnPropertyChanged("SelectionStartTime");
            }
        }

        /// <summary>
        /// Gets or sets the text info.
        /// </summary>
        /// <value>
        /// The text info.
        /// </value>
        public string TextInfo
        {
            get
            {
                return this._textInfo;
            }

            set
            {
                // Skips the notification when the text is unchanged. A null value always notifies,
                // even if the old value was null too.
                if (value != null && value.Equals(this._textInfo))
                {
                    return;
                }

                this._textInfo = value;
                this.OnPropertyChanged("TextInfo");
            }
        }

        #region Method(s)
        /// <summary>
        /// Called when [reset property changed].
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private static void OnResetPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            var smartDateTimeDualSliderControl = dependencyObject as SmartDateTimeDualSlider;
            if (smartDateTimeDualSliderControl != null)
            {
                smartDateTimeDualSliderControl.OnPropertyChanged("Reset");
                smartDateTimeDualSliderControl.OnResetPropertyChanged(e);
            }
        }

        /// <summary>
        /// Called when [reset property changed].
        /// </summary>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnResetPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // Only a change to true resets; setting it back to false does nothing, so callers must
            // clear it before the next reset.
            if (Reset)
            {
                this.SmartDateTimeDualSliderControl.SelectionStart = Minimum;
                this.SmartDateTimeDualSliderControl.SelectionEnd = Maximum;
                // Listeners get the same event as a real drag, so a reset runs the same refresh
                // path.
                this.RaiseDragCompletedEvent();
            }
        }

        /// <summary>
        /// Raises the drag completed event.
        /// </summary>
        private void RaiseDragCompletedEvent()
        {
            // Create a RoutedEventArgs instance.
            var routedEventArgs = new RoutedEventArgs(DragCompletedEvent);

            // Raise the event, which will bubble up through the visual tree.
            this.RaiseEvent(routedEventArgs);
        }
        #endregion Method(s)

        #region Event Handlers

        /// <summary>
        /// SmartDateTimeDualSliderControl's drag completed
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The Drag completed event arguments.
        /// </param>
        private void SmartDateTimeDualSliderControlDragCompleted(object sender, RadDragCompletedEventArgs e)
        {
            this.RaiseDragCompletedEvent();
        }

        #endregion

        /// <summary>
        /// 23.99 hours is about 23:59, so the range stays within one day; 24 would roll over to
        /// midnight of the next day.
        /// </summary>
        const double Maximum = 23.99;

        const double Minimum = 0;
    }
}
