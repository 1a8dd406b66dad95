namespace Fenvato.Smartpoint.Controls
{
    using System;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using Fenvato.Smartpoint.Helpers.Core;
    using Fenvato.Smartpoint.Helpers.PNR;

    /// <summary>
    /// Decorates the Popup class and exposes new events.
    /// </summary>
    public class SmartToolbarPopup : Popup
    {
        /// <summary>
        /// Initializes a new instance of the SmartToolbarPopup class.
        /// </summary>
        public SmartToolbarPopup()
        {
        }

        /// <summary>
        /// Triggered when the popup is opened by a trigger.
        /// </summary>
        /// <param name="e">EventArgs object representing the current processed event.</param>
        protected override void OnOpened(EventArgs e)
        {
            // The base OnOpened is called so the Opened event is raised for this popup;
            // then the visibility check runs.
            base.OnOpened(e);
            this.CheckVisibility();
        }

        // On opened check Visibility again (workaround for some focus issues)
        private void CheckVisibility()
        {
            // If the application is not visible when the popup opens, the agent alert toggle is
            // reset so the popup does not stay open.
            if (!CoreHelper.Instance.IsSmartPointVisible)
            {
                PnrHelper.Instance.CurrentPnrViewerControl.AgentAlertControlIsChecked = false;
            }
        }
    }
}
