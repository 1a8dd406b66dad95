using Fenvato.MvvmHelper;

namespace Fenvato.GallaDor.Models.Interfaces
{
    /// <summary>A menu entry: its caption and the command it runs.</summary>
    public interface IMenuOption
    {
        string Caption { get; set; }
        RelayCommand Command { get; set; }
    }
}
