/*
 * Pairs a menu caption with the RelayCommand to run for it; the constructor sets both, and both
 * stay writable.
 */
using Fenvato.MvvmHelper;
using Fenvato.GallaDor.Models.Interfaces;

namespace Fenvato.GallaDor.Models
{
    public class MenuOption : IMenuOption
    {
        public string Caption { get; set; }
        public RelayCommand Command { get; set; }

        public MenuOption (string caption, RelayCommand command)
        {
            this.Caption = caption;
            this.Command = command;
        }
    }
}
