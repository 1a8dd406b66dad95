/*
 * Binding surface for one panel button: state flags, caption, automation id, and a RelayCommand
 * with an accompanying parameter object.
 */
using Fenvato.MvvmHelper;

namespace Fenvato.Smartpanel.Interfaces.Models
{
    public interface ISmartPanelButtonModel
    {
        bool IsEnabled { get; set; }

        bool IsPrimary { get; set; }

        bool IsVisible { get; set; }

        string ButtonCaption { get; set; }

        string AutomationId { get; set; }

        RelayCommand ButtonCommand { get; set; }

        object ButtonCommandParameter { get; set; }
    }
}
