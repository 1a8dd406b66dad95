/*
 * Defines the contract for a search view model that holds car and hotel search view models, runs
 * searches through a command, and reports property changes.
 */
using System.ComponentModel;
using System.Windows.Input;
using Fenvato.MvvmHelper.Models;
using Fenvato.Smartpoint.CommonLibrary.Controls.ViewModels;

namespace Fenvato.Smartpoint.Controls.Search.ViewModels
{
    public interface IFacilitiesSearchViewModel
    {
        CarSearchViewModel CarSearchViewModel { get; set; }
        HotelSearchViewModel HotelSearchViewModel { get; set; }
        bool RadBusyIndicatorIsBusy { get; set; }
        ReturnValidationResultParameters ValidationErrorBridge { get; set; }

        string DisplayName { get; }
        ICommand SearchCommand { get; }
        bool IsInDesignMode { get; }

        void Dispose();
        event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The selected search is held as an integer rather than an enum.
        /// </summary>
        int SelectedSearch { get; set; }
    }
}
