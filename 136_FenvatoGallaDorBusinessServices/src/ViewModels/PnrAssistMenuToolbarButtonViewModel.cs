/*
 * Gives the PNR Assist menu button its theme images and nothing more. Both theme commands are
 * empty, so a press runs no command of its own, and both menu option lists are null. The classic
 * and flexible themes differ only in the image folder: ClassicMode or FlexMode under this
 * assembly's Styles/Images/PnrAssistMenu resources.
 */
namespace Fenvato.GallaDor.Business.ViewModels
{
    using System.Collections.Generic;
    using System.Windows.Controls;
    using Fenvato.GallaDor.Models;
    using Fenvato.GallaDor.Models.Interfaces;
    using Fenvato.GallaDor.Models.ViewModels;

    /// <summary>
    /// The PNR Assist menu button of the multi-window layout; the menu itself is the button's View,
    /// which the toolbar button opens when pressed.
    /// </summary>
    public class PnrAssistMenuToolbarButtonViewModel : BasePnrToolbarButtonViewModel
    {
        public PnrAssistMenuToolbarButtonViewModel(bool isFlexibleThemeActive, bool isToggleButton)
            : base(isFlexibleThemeActive, isToggleButton)
        {
        }

        public override void ClassicThemeCommand()
        {
        }

        public override void FlexibleThemeCommand()
        {
        }

        public override IThemeImages GetClassicThemeImages()
        {
            // The pack URI names a resource folder inside this assembly. Renaming the assembly or
            // moving the Styles folder breaks both image paths.
            return new ThemeImages("pack://application:,,,/Fenvato.GallaDor.Business.Services;component/Styles/Images/PnrAssistMenu/ClassicMode/");
        }

        public override IThemeImages GetFlexibleThemeImages()
        {
            return new ThemeImages("pack://application:,,,/Fenvato.GallaDor.Business.Services;component/Styles/Images/PnrAssistMenu/FlexMode/");
        }

        /// <summary>
        /// Returns null in both themes rather than an empty list, so anything that reads these
        /// options must allow for null.
        /// </summary>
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
