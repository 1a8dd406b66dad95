/*
 * Backs a PNR toolbar button with two looks, classic and flexible theme, each with its own image
 * set and click action. Both click actions time themselves, open the panel in the layout of that
 * theme, ask the plugin framework to refresh it by command name, and then log the elapsed time as
 * an analytic on a background task. Neither theme supplies menu options.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Controls;
using Autofac;
using Fenvato.GallaDor.Container;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.GallaDor.Models;
using Fenvato.GallaDor.Models.Interfaces;
using Fenvato.GallaDor.Models.ViewModels;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.Smartpanel.Helpers;
using Fenvato.Smartpoint.Plugins.Smartpanel.Properties;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.ViewModels
{
    public class SmartPanelPlusPnrToolbarButtonViewModel : BasePnrToolbarButtonViewModel
    {
        private readonly ISmartpointCoreService _smartpointCoreService;

        public SmartPanelPlusPnrToolbarButtonViewModel(bool isFlexibleThemeActive, bool isToggleButton)
            : base(isFlexibleThemeActive, isToggleButton)
        {
            // Resolved once from the container; only the classic command uses it, to reach the
            // current user control.
            _smartpointCoreService = PnrAssistContainer.Instance.Resolve<ISmartpointCoreService>();
        }

        public override IThemeImages GetClassicThemeImages()
        {
            // Uses the same four file names as the flexible set; only the pack URI folder differs,
            // ClassicMode here versus FlexMode there.
            return
                new ThemeImages(
                    "pack://application:,,,/0098.00.Smartpanel.Core;component/Styles/Images/SmartpanelPlus/ClassicMode/",
                    "Smartpanel_Default.png",
                    "Smartpanel_Hover.png",
                    "Smartpanel_OnClick.png",
                    "Smartpanel_Selected.png");
        }

        public override IThemeImages GetFlexibleThemeImages()
        {
            return
                new ThemeImages(
                    "pack://application:,,,/0098.00.Smartpanel.Core;component/Styles/Images/SmartpanelPlus/FlexMode/",
                    "Smartpanel_Default.png",
                    "Smartpanel_Hover.png",
                    "Smartpanel_OnClick.png",
                    "Smartpanel_Selected.png");
        }

        public override void ClassicThemeCommand()
        {
            Stopwatch watch = new Stopwatch();
            watch.Start();

            // Finds a GridSplitter inside the current user control and hands it to the helper that
            // collapses and restores the window.
            var splitter = UIHelper.Instance.GetChildOfType<GridSplitter>(_smartpointCoreService.CurrentSmartpointUserControl);
            UIHelper.Instance.CollapseAndRestoreWindow(splitter);

            UIHelper.Instance.ReactivateDefaultContent();

            CoreHelper.Instance.InvokePluginCommand("SMARTPANELPLUS_REFRESH", null);

            // The watch stops before the log call is queued, so the logged time covers only the UI
            // work. The logging runs off the calling thread and is not awaited.
            watch.Stop();
            Task.Run(() => PanelUiHelper.Instance.LogAccessOriginAnalytic(NonLocalizableResources.ANALYTICS_ACCESSORIGIN_ICON, watch.ElapsedMilliseconds));
        }

        public override void FlexibleThemeCommand()
        {
            Stopwatch watch = new Stopwatch();
            watch.Start();

            UIHelper.Instance.CloseToggleButton();

            PanelUiHelper.Instance.CreateFlexSmartpanel();

            CoreHelper.Instance.InvokePluginCommand("SMARTPANELPLUS_REFRESH", null);

            watch.Stop();
            Task.Run(() => PanelUiHelper.Instance.LogAccessOriginAnalytic(NonLocalizableResources.ANALYTICS_ACCESSORIGIN_ICON, watch.ElapsedMilliseconds));
        }

        public override IList<MenuItem> GetClassicMenuOptions()
        {
            return null;
        }

        public override IList<MenuItem> GetFlexibleMenuOptions()
        {
            return null;
        }
    }
}
