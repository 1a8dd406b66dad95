using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.GallaDor.Models;
using Fenvato.GallaDor.Models.Interfaces;
using Fenvato.GallaDor.Models.ViewModels;
using Fenvato.GallaDor.Utils.Properties;
using Fenvato.GallaDor.Utils.Proxies;
using Fenvato.UnusedTicketGateway;
using Fenvato.UnusedTicketGateway.Models;

namespace Fenvato.GallaDor.Utils.ViewModels
{
    /// <summary>
    /// Defines the <see cref="UnusedTicketsToolbarButtonViewModel" />    
    /// Implements <see cref="BasePnrToolbarButtonViewModel" /> class for the UnusedTickets button.    
    /// </summary>
    public class UnusedTicketsToolbarButtonViewModel : BasePnrToolbarButtonViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UnusedTicketsToolbarButtonViewModel"/> class.
        /// </summary>
        /// <param name="isFlexibleThemeActive">if set to <c>true</c> [is flexible theme active].</param>
        /// <param name="isToggleButton">Not used; the button is never a toggle button.</param>
        public UnusedTicketsToolbarButtonViewModel(bool isFlexibleThemeActive, bool isToggleButton) :
            base(isFlexibleThemeActive, false)
        {
        }

        /// <summary>
        /// Gets or sets the UnusedTickets proxy.
        /// </summary>
        public IUnusedTicketsProxy UnusedTicketsProxy
        {
            // Classic mode runs only when this is set; otherwise the command does nothing.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the current Smartpanel Window being used.
        /// </summary>
        /// <value>The current Smartpanel Window.</value>
        public ISmartpointWindow SmartpanelWindow
        {
            get;
            set;
        }

        private UnusedTicketGateway.UnusedTicketGateway CurrentUnusedTicketGateway
        {
            get
            {
                return UnusedTicketGateway.UnusedTicketGateway.Instance;
            }
        }

        /// <summary>
        /// See <see cref="BasePnrToolbarButtonViewModel.ClassicThemeCommand()."/>
        /// </summary>
        public override void ClassicThemeCommand()
        {
            if (this.UnusedTicketsProxy != null)
            {
                this.UnusedTicketsProxy.DisplayUTT(UttRequestModeEnum.Both);
                // The return value is ignored here.
                this.UnusedTicketsProxy.IsProviderConfigured();
            }
        }

        /// <summary>
        /// See <see cref="BasePnrToolbarButtonViewModel.FlexibleThemeCommand."/>
        /// </summary>
        public override void FlexibleThemeCommand()
        {
            // The content is built first; if it is null, no new window is created, but an existing
            // window is still shown.
            var contentToDisplay = CurrentUnusedTicketGateway.ShowUtt(UttRequestModeEnum.Both);

            if (contentToDisplay != null)
            {
                // A new window is made when none exists, or when the current window's owner is
                // inactive; the old window is then replaced without being closed.
                if (this.SmartpanelWindow == null || (this.SmartpanelWindow.Owner != null && this.SmartpanelWindow.Owner.IsActive == false))
                {
                    var flyoutWindow = UIHelper.Instance.CreateNewSmartDialogWindow(Resources.UNUSED_TICKETS_WINDOW_ID);
                    flyoutWindow.SizeToContent = SizeToContent.WidthAndHeight;
                    flyoutWindow.ResizeMode = ResizeMode.CanResize;
                    // Bounds the auto-sized window to a 750–900 wide by 300–450 high range.
                    flyoutWindow.MinHeight = 300;
                    flyoutWindow.MinWidth = 750;
                    flyoutWindow.MaxHeight = 450;
                    flyoutWindow.MaxWidth = 900;
                    flyoutWindow.Content = contentToDisplay;
                    // The closing handler clears SmartpanelWindow, so the next click builds a
                    // fresh window.
                    flyoutWindow.Closing += this.OnSmartPanelWindowClosing;
                    flyoutWindow.Owner = UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentSmartTerminalWindow);
                    this.SmartpanelWindow = flyoutWindow;
                }
             }

            // SmartpanelWindow is still null when the content was null and no earlier window
            // exists; nothing is shown then.
            if (this.SmartpanelWindow != null)
            {
                this.ShowPanel();
            }
        }

        /// <summary>
           /// See <see cref="BasePnrToolbarButtonViewModel.GetClassicThemeImages()"/>.
           /// </summary>
           /// <returns>See <see cref="BasePnrToolbarButtonViewModel.GetClassicThemeImages()"/>.</returns>
        public override IThemeImages GetClassicThemeImages()
        {
            return new ThemeImages(
                "pack://application:,,,/Fenvato.GallaDor.Utils;component/Styles/Images/UnusedTickets/ClassicMode/",
                "unused-tickets-default.png",
                "unused-tickets-hover.png",
                "unused-tickets-onclick.png",
                "unused-tickets-selected.png");
        }

        /// <summary>
        /// See <see cref="BasePnrToolbarButtonViewModel.GetFlexibleThemeImages()"/>.
        /// </summary>
        /// <returns>See <see cref="BasePnrToolbarButtonViewModel.GetFlexibleThemeImages()"/>.</returns>
        public override IThemeImages GetFlexibleThemeImages()
        {
            return new ThemeImages(
                "pack://application:,,,/Fenvato.GallaDor.Utils;component/Styles/Images/UnusedTickets/FlexMode/",
                "unused-tickets-default.png",
                "unused-tickets-hover.png",
                "unused-tickets-onclick.png",
                "unused-tickets-selected.png");
        }

        /// <summary>
        /// See <see cref="BasePnrToolbarButtonViewModel.GetClassicMenuOptions()."/>
        /// </summary>
        /// <returns>See <see cref="BasePnrToolbarButtonViewModel.GetClassicMenuOptions()."/></returns>
        public override IList<MenuItem> GetClassicMenuOptions()
        {
            // Returns null rather than an empty list, so callers must check for null.
            return null;
        }

        /// <summary>
        /// See <see cref="BasePnrToolbarButtonViewModel.GetFlexibleMenuOptions()."/>
        /// </summary>
        /// <returns>See <see cref="BasePnrToolbarButtonViewModel.GetFlexibleMenuOptions()."/></returns>
        public override IList<MenuItem> GetFlexibleMenuOptions()
        {
            return new List<MenuItem>
            {
                new MenuItem
                {
                    // Reuses the button's own command, so the flex menu entry matches a click on
                    // the button.
                    Header = Resources.TOOLTIP_DISPLAY_UNUSED_TICKETS,
                    Command = this.ButtonCommand
                }
            };
        }

        /// <summary>
        /// Shows the panel.
        /// </summary>
        private void ShowPanel()
        {
            // Shows a hidden window, or only brings a visible one to the front.
            if (this.SmartpanelWindow.IsVisible == false)
            {
                this.SmartpanelWindow.Title = Resources.UNUSED_TICKETS_WINDOW_TITLE;
                this.SmartpanelWindow.Show();
            }
            else
            {
                this.SmartpanelWindow.Activate();
            }
        }

        /// <summary>
        /// OnSmartPanelWindowClosing event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void OnSmartPanelWindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Clears shared storage tied to the panel; a CoreHelperException here is ignored
                // so closing always goes ahead.
                CoreHelper.Instance.RemoveGeneralStorageFor("NonHostContentModifiers");
            }
            catch (CoreHelperException)
            {
                // Avoid empty catch
            }

            this.SmartpanelWindow = null;
        }
    }
}
