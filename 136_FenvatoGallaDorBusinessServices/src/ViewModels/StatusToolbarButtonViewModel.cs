/*
 * Turns each press of the PNR Assist status button into a toggle of the shared
 * PnrAssistStatusManager. Both the classic and the flexible theme commands call ToggleStatus,
 * which reads the manager's Active flag and then calls Disable or Enable. The button has no menu
 * options in either theme, and its images come from the PnrAssistStatus folder of this assembly's
 * resources. Of the constructor's arguments, only the status manager is kept.
 */
namespace Fenvato.GallaDor.Business.ViewModels
{
    using System.Collections.Generic;
    using System.Windows.Controls;
    using Fenvato.GallaDor.Business.Managers;
    using Fenvato.GallaDor.Framework.Interfaces;
    using Fenvato.GallaDor.Models;
    using Fenvato.GallaDor.Models.Interfaces;
    using Fenvato.GallaDor.Models.ViewModels;
    using Fenvato.Smartpoint.Common;

    /// <summary>
    /// The PNR Assist status button: it hides the open PNR Assist windows (the work areas and
    /// connections are locked meanwhile) and shows them again.
    /// </summary>
    public class StatusToolbarButtonViewModel : BasePnrToolbarButtonViewModel
    {
        private readonly PnrAssistStatusManager statusManager;

        public StatusToolbarButtonViewModel(bool isFlexibleThemeActive, bool isToggleButton, PnrAssistStatusManager statusManager, ISmartpointCoreService smartpointCoreService, ISmartTerminalWindow window)
            : base(isFlexibleThemeActive, isToggleButton)
        {
            this.statusManager = statusManager;
        }

        public override void ClassicThemeCommand()
        {
            this.ToggleStatus();
        }

        public override void FlexibleThemeCommand()
        {
            this.ToggleStatus();
        }

        public override IThemeImages GetClassicThemeImages()
        {
            return new ThemeImages("pack://application:,,,/Fenvato.GallaDor.Business.Services;component/Styles/Images/PnrAssistStatus/ClassicMode/");
        }

        public override IThemeImages GetFlexibleThemeImages()
        {
            return new ThemeImages("pack://application:,,,/Fenvato.GallaDor.Business.Services;component/Styles/Images/PnrAssistStatus/FlexMode/");
        }

        public override IList<MenuItem> GetClassicMenuOptions()
        {
            return null;
        }

        public override IList<MenuItem> GetFlexibleMenuOptions()
        {
            return null;
        }

        private void ToggleStatus()
        {
            // Without a manager, a press does nothing instead of throwing.
            if (this.statusManager == null)
            {
                return;
            }

            // Active true leads to Disable and false to Enable, each passed null. Whether the next
            // press goes the other way depends on the manager updating Active.
            if (this.statusManager.Active)
            {
                this.statusManager.Disable(null);
            }
            else
            {
                this.statusManager.Enable(null);
            }
        }
    }
}
