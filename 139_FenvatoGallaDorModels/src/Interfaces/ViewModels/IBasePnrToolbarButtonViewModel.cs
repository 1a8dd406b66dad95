using System.Collections.Generic;
using System.Windows.Controls;
using Fenvato.MvvmHelper;

namespace Fenvato.GallaDor.Models.Interfaces.ViewModels
{
    /// <summary>A PNR toolbar button: its images and menu for the active theme, and the command it runs.</summary>
    public interface IBasePnrToolbarButtonViewModel
    {
        bool IsFlexibleThemeActive { get; }
        IThemeImages Images { get; }
        IList<MenuItem> MenuOptions { get; }
        RelayCommand ButtonCommand { get; }
    }
}
