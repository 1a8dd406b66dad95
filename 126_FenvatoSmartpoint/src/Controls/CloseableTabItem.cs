using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Fenvato.Smartpoint
{
    /// <summary>
    /// A tab of the terminal tab control that holds a split screen (two terminals) and has a close
    /// button; closing raises <see cref="CloseTabEvent"/>, which the tab control handles.
    /// </summary>
    public class CloseableTabItem : TabItem
    {
        /// <summary>
        /// Raised (bubbling) when the tab's close button is clicked.
        /// </summary>
        public static readonly RoutedEvent CloseTabEvent =
            EventManager.RegisterRoutedEvent("CloseTab", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CloseableTabItem));

        public static readonly DependencyProperty CloseButtonVisibilityProperty =
            DependencyProperty.Register("CloseButtonVisibility", typeof(bool), typeof(CloseableTabItem), new PropertyMetadata(true));

        public static readonly DependencyProperty IsNativeModeProperty =
            DependencyProperty.Register("IsNativeMode", typeof(bool), typeof(CloseableTabItem), new PropertyMetadata(false));

        /// <summary>
        /// Creates a tab for the tab control of the older terminal windows (its
        /// <see cref="ParentSmartpointContainer"/> is set when it is added).
        /// </summary>
        public CloseableTabItem()
        {
        }

        /// <summary>
        /// Creates a tab of <paramref name="tabControl"/> holding a new split screen (two terminals).
        /// </summary>
        public CloseableTabItem(Controls.TETabControl tabControl)
        {
            this.TETabControl = tabControl;
            this.Content = new Controls.DoubleTEControl(this);
        }

        public event RoutedEventHandler CloseTab
        {
            add { this.AddHandler(CloseTabEvent, value); }
            remove { this.RemoveHandler(CloseTabEvent, value); }
        }

        /// <summary>
        /// Gets or sets the tab control the tab is in.
        /// </summary>
        public Controls.TETabControl TETabControl { get; set; }

        /// <summary>
        /// Gets the tab control the tab is in (the same as <see cref="TETabControl"/>).
        /// </summary>
        public Controls.TETabControl ParentTETabControl
        {
            get { return this.TETabControl; }
        }

        /// <summary>
        /// Gets or sets the tab control of the older terminal windows the tab is in.
        /// </summary>
        public TETabControl ParentSmartpointContainer { get; set; }

        /// <summary>
        /// Gets or sets whether the tab shows its close button.
        /// </summary>
        public bool CloseButtonVisibility
        {
            get { return (bool)this.GetValue(CloseButtonVisibilityProperty); }
            set { this.SetValue(CloseButtonVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether the terminals of the tab talk to the host natively.
        /// </summary>
        public bool IsNativeMode
        {
            get { return (bool)this.GetValue(IsNativeModeProperty); }
            set { this.SetValue(IsNativeModeProperty, value); }
        }

        /// <summary>
        /// Gets the split screen of the tab.
        /// </summary>
        public Controls.DoubleTEControl DoubleTEControl
        {
            get { return this.Content as Controls.DoubleTEControl; }
        }

        /// <summary>
        /// Gets the terminals of the tab: the upper one, then the lower one.
        /// </summary>
        public ReadOnlyCollection<Controls.TEControl> TEControls
        {
            get
            {
                var terminals = new List<Controls.TEControl>();
                if (this.DoubleTEControl != null)
                {
                    terminals.Add(this.DoubleTEControl.TopTEControl);
                    terminals.Add(this.DoubleTEControl.BottomTEControl);
                }

                return terminals.Where(t => t != null).ToList().AsReadOnly();
            }
        }

        /// <summary>
        /// Gets the terminals of the tab (the same as <see cref="TEControls"/>).
        /// </summary>
        public ReadOnlyCollection<Controls.TEControl> SmartpointChildControls
        {
            get { return this.TEControls; }
        }

        /// <summary>
        /// Gets the terminals of the tab by name.
        /// </summary>
        internal Dictionary<string, Controls.TEControl> _smartpointChildControls
        {
            get { return this.TEControls.ToDictionary(t => string.IsNullOrEmpty(t.Name) ? t.GetHashCode().ToString() : t.Name); }
        }

        /// <summary>
        /// Gives the tab its start of message header again.
        /// </summary>
        public void ClearHeader()
        {
            this.Header = Helpers.Core.CoreHelper.Instance.SOM;
            this.ToolTip = null;
        }

        /// <summary>
        /// Lays the tab out again.
        /// </summary>
        public void Refresh()
        {
            this.InvalidateVisual();
            this.UpdateLayout();
        }

        /// <summary>
        /// Asks the tab control to close the tab.
        /// </summary>
        public void Close()
        {
            this.RaiseEvent(new RoutedEventArgs(CloseTabEvent, this));
        }
    }
}
