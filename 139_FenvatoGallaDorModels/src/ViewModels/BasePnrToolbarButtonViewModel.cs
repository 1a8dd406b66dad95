/*
 * Base for toolbar button view models that pick images, menu items and a click command according
 * to whether the flexible or classic theme is active. The constructor fixes the theme once and
 * calls the matching abstract hooks, so each subclass supplies both variants while an instance
 * uses one; the private setters are never refreshed afterwards.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.GallaDor.Models.Interfaces;
using Fenvato.GallaDor.Models.Interfaces.ViewModels;

namespace Fenvato.GallaDor.Models.ViewModels
{
    public abstract class BasePnrToolbarButtonViewModel : SimpleViewModelBase, IBasePnrToolbarButtonViewModel
    {
        public abstract IThemeImages GetClassicThemeImages();

        public abstract IThemeImages GetFlexibleThemeImages();

        public abstract IList<MenuItem> GetClassicMenuOptions();

        public abstract IList<MenuItem> GetFlexibleMenuOptions();

        public abstract void ClassicThemeCommand();

        public abstract void FlexibleThemeCommand();

        public BasePnrToolbarButtonViewModel(bool isFlexibleThemeActive, bool isToggleButton)
        {
            this.IsFlexibleThemeActive = isFlexibleThemeActive;
            // These hooks run from the base constructor, before the subclass constructor body, so
            // overrides cannot depend on state that body sets.
            this.Images = isFlexibleThemeActive ? this.GetFlexibleThemeImages() : this.GetClassicThemeImages();
            this.MenuOptions = isFlexibleThemeActive ? this.GetFlexibleMenuOptions() : this.GetClassicMenuOptions();

            // Toggle buttons get no ButtonCommand; it stays null.
            if (!isToggleButton)
                this.ButtonCommand = isFlexibleThemeActive ? new RelayCommand(c => this.FlexibleThemeCommand()) : new RelayCommand(c => this.ClassicThemeCommand());
        }

        public bool IsFlexibleThemeActive { get; private set; }

        public IThemeImages Images { get; private set; }

        public IList<MenuItem> MenuOptions { get; private set; }

        public RelayCommand ButtonCommand { get; private set; }
    }
}
