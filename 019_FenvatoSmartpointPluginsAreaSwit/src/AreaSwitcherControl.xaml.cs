/*
 * Shows five radio buttons, one per work area from A to E, that switch the host work area for the
 * terminal window holding this control. Each button raises one of five static RoutedCommands. Its
 * handler finds the parent terminal window, takes that window's connection and calls
 * Helper.SelectArea with the letter, while an instance flag blocks a second switch during the
 * first. AreaSwitcher checks the buttons after each work area refresh. Hovering a button shows an
 * image from the host's general storage, keyed by the window's connection id and the button's
 * label.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Fenvato.Smartpoint.Common;
using System.Windows.Media.Imaging;

namespace Fenvato.Smartpoint.Plugins.AreaSwitcher
{
    /// <summary>
    /// Interaction logic for AreaSwitcherControl.xaml
    /// </summary>
    public partial class AreaSwitcherControl : UserControl
    {
        /// <summary>
        /// Binds each static command to its handler on this instance, so a command routed through
        /// this control's tree runs this control's handler for its own window.
        /// </summary>
        public AreaSwitcherControl()
        {
            InitializeComponent();

            var areaACommandBinding = new CommandBinding(AreaSwitcherControl.SelectAreaA, SelectAreAExecute);
            var areaBCommandBinding = new CommandBinding(AreaSwitcherControl.SelectAreaB, SelectAreBExecute);
            var areaCCommandBinding = new CommandBinding(AreaSwitcherControl.SelectAreaC, SelectAreCExecute);
            var areaDCommandBinding = new CommandBinding(AreaSwitcherControl.SelectAreaD, SelectAreDExecute);
            var areaECommandBinding = new CommandBinding(AreaSwitcherControl.SelectAreaE, SelectAreEExecute);

            this.CommandBindings.Add(areaACommandBinding);
            this.CommandBindings.Add(areaBCommandBinding);
            this.CommandBindings.Add(areaCCommandBinding);
            this.CommandBindings.Add(areaDCommandBinding);
            this.CommandBindings.Add(areaECommandBinding);
        }

        /// <summary>
        /// Static and shared by every control; each constructor adds its own bindings, so one
        /// command definition serves every window.
        /// </summary>
        public static RoutedCommand SelectAreaA = new RoutedCommand("SelectAreaA", typeof(SmartpointWindow));
        public static RoutedCommand SelectAreaB = new RoutedCommand("SelectAreaB", typeof(SmartpointWindow));
        public static RoutedCommand SelectAreaC = new RoutedCommand("SelectAreaC", typeof(SmartpointWindow));
        public static RoutedCommand SelectAreaD = new RoutedCommand("SelectAreaD", typeof(SmartpointWindow));
        public static RoutedCommand SelectAreaE = new RoutedCommand("SelectAreaE", typeof(SmartpointWindow));

        private static readonly object locker = new object();

        /// <summary>
        /// Set before Helper.SelectArea and cleared in finally. A nested execute while a switch is
        /// running is ignored, and an exception still clears the flag.
        /// </summary>
        private bool isChangeAreaInProgress = false;

        /// <summary>
        /// Returns the first checked button in order A to E, or an empty string when none is
        /// checked. IsChecked.Value throws InvalidOperationException when a button's IsChecked is
        /// null.
        /// </summary>
        internal string GetSelectedArea()
        {
            var area = string.Empty;

            if (this.AreaA.IsChecked.Value)
            {
                area = "A";
            }
            else
            if (this.AreaB.IsChecked.Value)
            {
                area = "B";
            }
            else
            if (this.AreaC.IsChecked.Value)
            {
                area = "C";
            }
            else
            if (this.AreaD.IsChecked.Value)
            {
                area = "D";
            }
            else
            if (this.AreaE.IsChecked.Value)
            {
                area = "E";
            }
            return area;
        }

        /// <summary>
        /// With a CommandBinding, the sender is this control, so GetWindow finds its window. The
        /// cast throws InvalidCastException when that window is not a SmartTerminalWindow.
        /// </summary>
        private void SelectAreAExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (!isChangeAreaInProgress)
            {
                try
                {
                    isChangeAreaInProgress = true;

                    var parentWindow = (SmartTerminalWindow)Window.GetWindow((UIElement)sender);
                    var connection = Helper.GetWindowConnection(parentWindow);

                    Helper.SelectArea("A", connection);
                }
                finally
                { 
                    isChangeAreaInProgress = false;
                }
            }
        }
        /// <summary>
        /// Same flow as the A handler, sending area "B".
        /// </summary>
        private void SelectAreBExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (!isChangeAreaInProgress)
            {
                try
                {
                    isChangeAreaInProgress = true;

                    var parentWindow = (SmartTerminalWindow)Window.GetWindow((UIElement)sender);
                    var connection = Helper.GetWindowConnection(parentWindow);

                    Helper.SelectArea("B", connection);
                }
                finally
                {
                    isChangeAreaInProgress = false;
                }
            }
        }
        /// <summary>
        /// Same flow as the A handler, sending area "C".
        /// </summary>
        private void SelectAreCExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (!isChangeAreaInProgress)
            {
                try
                {
                    isChangeAreaInProgress = true;

                    var parentWindow = (SmartTerminalWindow)Window.GetWindow((UIElement)sender);
                    var connection = Helper.GetWindowConnection(parentWindow);

                    Helper.SelectArea("C", connection);
                }
                finally
                {
                    isChangeAreaInProgress = false;
                }
            }
        }
        /// <summary>
        /// Same flow as the A handler, sending area "D".
        /// </summary>
        private void SelectAreDExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (!isChangeAreaInProgress)
            {
                try
                {
                    isChangeAreaInProgress = true;

                    var parentWindow = (SmartTerminalWindow)Window.GetWindow((UIElement)sender);
                    var connection = Helper.GetWindowConnection(parentWindow);

                    Helper.SelectArea("D", connection);
                }
                finally
                {
                    isChangeAreaInProgress = false;
                }
            }
        }
        /// <summary>
        /// Same flow as the A handler, sending area "E".
        /// </summary>
        private void SelectAreEExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (!isChangeAreaInProgress)
            {
                try
                {
                    isChangeAreaInProgress = true;
                    var parentWindow = (SmartTerminalWindow)Window.GetWindow((UIElement)sender);
                    var connection = Helper.GetWindowConnection(parentWindow);

                    Helper.SelectArea("E", connection);
                }
                finally
                {
                    isChangeAreaInProgress = false;
                }
            }
        } 

        /// <summary>
        /// Clears the tooltip first, so a stale image is not shown. With connection id "X1" and a
        /// button labelled "B", the key is "X1_AREA_B". When the lookup throws
        /// HostContainerException, or the stored object is missing or not a BitmapSource, the
        /// button keeps no tooltip.
        /// </summary>
        private void Area_MouseEnter(object sender, MouseEventArgs e)
        {
            var rbArea = sender as RadioButton;
            if (rbArea != null)
            {
                rbArea.ToolTip = null;
                var tToolTip = new ToolTip();

                var connectionId = GetConnectionId();
                var key = connectionId + "_AREA_" + rbArea.Content.ToString();
                var bmpSrc = default(BitmapSource);
                try
                {
                    bmpSrc = App.HostContainer.GetObjectFromGeneralStorage(key) as BitmapSource;
                }
                catch (Helpers.HostContainerException)
                {
                    return;
                }

                if (bmpSrc != null)
                {
                    tToolTip.Content =
                   new Image
                   {
                       Source = bmpSrc
                       };
                    tToolTip.HasDropShadow = true;

                    rbArea.ToolTip = tToolTip;
                }
                else
                {
                    rbArea.ToolTip = null;
                }
            }
        }

        /// <summary>
        /// Returns an empty string when the window, its configuration or its connection type is
        /// null; the key built from it then starts with "_AREA_". The cast throws when the hosting
        /// window is not a SmartTerminalWindow.
        /// </summary>
        private string GetConnectionId()
        {
            var connectionId = string.Empty;

            var smartpointWindow = (SmartTerminalWindow)Window.GetWindow(this);

            if (smartpointWindow != null)
            {
                if (smartpointWindow.TEConfiguration != null)
                {
                    if (smartpointWindow.TEConfiguration.ConnectionType != null)
                    {
                        connectionId = smartpointWindow.TEConfiguration.ConnectionType.Id;
                    }
                }
            }
            
            return connectionId;
        }
    }
}
