namespace Fenvato.Smartpoint.Controls
{
    using System.Windows;
    using System.Windows.Input;
    using Fenvato.Smartpoint.Helpers.UI;

    /// <summary>
    /// SmartPnrCustomAgentAlertToolbarButton
    /// </summary>
    public class SmartPnrCustomAgentAlertToolbarButton : SmartPnrCustomToolbarButton
    {
        /// <summary>
        /// Identifies the NewMessages dependency property.
        /// </summary>
        public static readonly DependencyProperty NewMessagesProperty = DependencyProperty.Register(
            "NewMessages",
            typeof(bool),
            typeof(SmartPnrCustomAgentAlertToolbarButton),
            new PropertyMetadata(false));

        /// <summary>
        /// This is an overload which is called when the button is checked. It indicates whether there are any
        /// new messages since the last check.
        /// </summary>
        /// <param name="e">Routed event arguments</param>
        protected override void OnChecked(RoutedEventArgs e)
        {
            // Refreshes the alerts first so that NewMessages reflects the latest state when the
            // button is checked.
            base.OnChecked(e);

            // Assumes the chain from UIHelper down to PnrViewerControl is non-null here.
            // As in OnLostFocus, only AgentAlerts is checked.
            if (UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.PnrViewerControl.AgentAlerts == null)
            {
                return;
            }

            UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.PnrViewerControl.AgentAlerts.RefreshMessages();
            this.NewMessages = UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.PnrViewerControl.AgentAlerts.NewMessages;
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            // Leaving the button takes focus, so that a later move elsewhere raises LostFocus and
            // refreshes the flag.
            this.Focus();
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);

            if (UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.PnrViewerControl.AgentAlerts == null)
            {
                return;
            }

            // While the pointer is over the alerts panel, the flag is left as it is so it does not
            // change while the user is reading.
            if (UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.PnrViewerControl.AgentAlerts.IsMouseOver)
            {
                return;
            }

            this.NewMessages = UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.PnrViewerControl.AgentAlerts.NewMessages;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="SmartPnrCustomAgentAlertToolbarButton"/> has new messages.
        /// </summary>
        /// <value>
        /// <c>true</c> if new messages; otherwise, <c>false</c>.
        /// </value>
        public bool NewMessages
        {
            get { return (bool)this.GetValue(NewMessagesProperty); }
            set { this.SetValue(NewMessagesProperty, value); }
        }
    }
}
