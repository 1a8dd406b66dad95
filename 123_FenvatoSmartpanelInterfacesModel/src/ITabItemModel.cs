/*
 * Describes one panel tab: an untyped control object, header, enabled state and buttons. It also
 * has settable delegate slots for refreshing from an ITemplateModel, taking a height, or handling
 * BookingFileDisplayedEventArgs.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Fenvato.Smartpoint.Controls.Pnr;

namespace Fenvato.Smartpanel.Interfaces.Models
{
    public interface ITabItemModel
    {
        object TabItemControl { get; set; }

        string Header { get; set; }

        bool IsEnabled { get; set; }

        /// <summary>
        /// Uses the WPF Visibility enum, unlike the bool flags beside it.
        /// </summary>
        Visibility IsVisible { get; set; }

        ObservableCollection<ISmartPanelButtonModel> ButtonsCollection { get; set; }

        Action<ITemplateModel> RefreshAction { get; set; }

        string TabItemId { get; }

        Action<double> RefreshContainerHeightAction { get; set; }

        Action<BookingFileDisplayedEventArgs> OnBookingFileDisplayed { get; set; }

        Action<ITemplateModel> RefreshTabData { get; set; }
    }
}
