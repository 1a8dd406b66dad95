/*
 * A Hyperlink for PNR lines that is live only when the viewpoint-links setting is on and the
 * current connection is a default GdConnection. That decision is made once in the constructor and
 * kept in showLink. When it is false, styles and tooltips are stripped in the constructor and
 * again on Loaded, and left-button presses are swallowed. The write-only properties forward text,
 * tooltip, style and padding to the inner vpLink run.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using Fenvato.Smartpoint;
using Fenvato.Smartpoint.Common;

namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    /// <summary>
    /// Interaction logic for SmartViewpointLink.xaml
    /// </summary>
    public partial class SmartViewpointLink : Hyperlink
    {
        /// <summary>
        /// Starts false, so any condition that fails leaves the link disabled.
        /// </summary>
        private bool showLink = false;

        #region Constructor.-
        public SmartViewpointLink()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(SmartViewpointLink_Loaded);
            if (Properties.Settings.Default.showViewpointDialogLinks)
            {
                ConnectionType connectionType;
                connectionType = App.UIHelper.CurrentTEControl.Connection.ConnectionType;
                // The is test also fails on a null connection type, which leaves the link
                // disabled.
                if (connectionType is GdConnection)
                {
                    GdConnection gdConn = connectionType as GdConnection;
                    if (gdConn.IsDefault == true)
                    {
                        showLink = true;
                    }
                }
            }

            if (showLink)
            {
                this.vpLink.Style = (Style)Application.Current.FindResource("LinkedRun");
            }
            else
            {
                // For the disabled look, the hyperlink takes the LinkTakeOff resource and the run
                // gets the default style of a fresh SmartRun.
                this.Style = (Style)this.FindResource("LinkTakeOff");
                this.vpLink.Style = (new SmartRun()).Style;
                this.vpLink.ToolTip = String.Empty;

                // Also, remove the ToolTip from SmartRun
                var sruns = this.FindChildren<SmartRun>();
                // Clears the tooltip on every SmartRun child found at construction time.
                foreach (var item in sruns)
                {
                    item.ToolTip = null;
                }
            }
        }
        #endregion

        #region Public methods.-
        public string LinkText 
        {
            set
            {
                this.vpLink.BoundText = value;
            }
        }
        public string LinkToolTip 
        {
            set
            {
                this.vpLink.ToolTip = value;
            }
        }
        public Style LinkStyle 
        {
            set 
            { this.vpLink.Style = value;
            }
        }
        public int PadLeft
        {
            set { this.vpLink.PadLeft = value; }
        }
        public int PadRight
        {
            set { this.vpLink.PadRight = value; }
        }
        
        #endregion

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            // Handled is set after the base handler runs, so instance handlers registered without
            // handledEventsToo don't see the press on a disabled link.
            if (!this.showLink) e.Handled = true;
        }

        private void SmartViewpointLink_Loaded(object sender, RoutedEventArgs e)
        {
            // Once the element is loaded, the tooltip removal is repeated and each run's style is
            // also cleared, so runs found only after construction lose them too.
            if (!this.showLink)
            {
                // Also, remove the ToolTip and the Style from SmartRun
                var sruns = this.FindChildren<SmartRun>();
                foreach (var item in sruns)
                {
                    item.ToolTip = null;
                    item.Style = null;
                }
            }
        }
    }
}
